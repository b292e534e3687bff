/*
 * Once the Animator is missing or disabled, counts time and after three seconds shows the Spirit
 * child found in Start.
 */
using UnityEngine;

public class GhostCreater : MonoBehaviour
{
    //Game Object Desgin
    private GameObject ghost;
    private GameObject voiceFun;
    private Animator anim;
    private float timer;

    //Initialize the game  
    void Start()
    {
        anim = this.GetComponent<Animator>();
        ghost = transform.Find("Ctrl Center/Ctrl Xg Bung Center/Ctrl Xg Bung/Ctrl Xg Nguc/Spirit").gameObject;
    }

    //Update every Frame
    void Update()
    {
        // timer is never reset, so past three seconds the child is re-activated every frame while
        // the Animator stays off.
        if (anim == null || !anim.enabled)
        {
            timer += Time.deltaTime;
            if (timer >= 3f)
            {
                if (ghost)
                    ghost.SetActive(true);
            }
        }
    }
}   //End of Class
