/*
 * Runs a digit keypad for defusing a bomb, keeping all state in static fields of Bomb. Each digit
 * button appends its digit to Bomb.inputString, and a seventh digit clears the input and sets
 * Bomb.dead. Enter checks the typed digits against the start of Bomb.randomString. A wrong or
 * short entry also clears the input and sets Bomb.dead. A correct six-digit entry sets Bomb.enter,
 * hides bombPanel and shows gameControlPanel.
 */
using UnityEngine;

public class DefuseBoom : MonoBehaviour {
	public GameObject bombPanel;
	public GameObject gameControlPanel;
	public void OnClick(dfControl control, dfMouseEventArgs mouseEvent) {
		if (control.name == "Button 0") {
			// Adding an int to a string appends its text, so "12" + 0 gives "120".
			Bomb.inputString = Bomb.inputString + 0;
			// A length above 6 means a seventh digit was typed, for example "123456" + 0 giving
			// length 7.
			if(Bomb.inputString.Length > 6)
			{
				Bomb.inputString = string.Empty;
				Bomb.dead = true;
			}
		}
		else if (control.name == "Button 1") {
			Bomb.inputString = Bomb.inputString + 1;
			if(Bomb.inputString.Length > 6)
			{
				Bomb.inputString = string.Empty;
				Bomb.dead = true;
			}
		}
		else if (control.name == "Button 2") {
			Bomb.inputString = Bomb.inputString + 2;
			if(Bomb.inputString.Length > 6)
			{
				Bomb.inputString = string.Empty;
				Bomb.dead = true;
			}
		}
		else if (control.name == "Button 3") {
			Bomb.inputString = Bomb.inputString + 3;
			if(Bomb.inputString.Length > 6)
			{
				Bomb.inputString = string.Empty;
				Bomb.dead = true;
			}
		}
		else if (control.name == "Button 4") {
			Bomb.inputString = Bomb.inputString + 4;
			if(Bomb.inputString.Length > 6)
			{
				Bomb.inputString = string.Empty;
				Bomb.dead = true;
			}
		}
		else if (control.name == "Button 5") {
			Bomb.inputString = Bomb.inputString + 5;
			if(Bomb.inputString.Length > 6)
			{
				Bomb.inputString = string.Empty;
				Bomb.dead = true;
			}
		}
		else if (control.name == "Button 6") {
			Bomb.inputString = Bomb.inputString + 6;
			if(Bomb.inputString.Length > 6)
			{
				Bomb.inputString = string.Empty;
				Bomb.dead = true;
			}
		}
		else if (control.name == "Button 7") {
			Bomb.inputString = Bomb.inputString + 7;
			if(Bomb.inputString.Length > 6)
			{
				Bomb.inputString = string.Empty;
				Bomb.dead = true;
			}
		}
		else if (control.name == "Button 8") {
			Bomb.inputString = Bomb.inputString + 8;
			if(Bomb.inputString.Length > 6)
			{
				Bomb.inputString = string.Empty;
				Bomb.dead = true;
			}
		}
		else if (control.name == "Button 9") {
			Bomb.inputString = Bomb.inputString + 9; 
			if(Bomb.inputString.Length > 6)
			{
				Bomb.inputString = string.Empty;
				Bomb.dead = true;
			}
		}
		else if (control.name == "Button Enter")
		{
			// Substring compares only as many leading characters of randomString as were typed, so
			// randomString needs at least that many characters. The length test then rejects a
			// correct but partial entry such as "123".
			if(Bomb.randomString.Substring(0,Bomb.inputString.Length) !=  Bomb.inputString || Bomb.inputString.Length < 6)
			{
				Bomb.inputString = string.Empty;
				Bomb.dead = true;
			}
			else
			{
				// Only an exact six-digit match reaches here.
				Bomb.enter = true;
				bombPanel.SetActive(false);
				gameControlPanel.SetActive(true);
			}
		}
	}
}
