/*
 * Shows up to four high scores from checkScore in four Text fields. populate clears all four, then
 * fills each field whose score is positive, with the top score in bold.
 */
using UnityEngine;
using UnityEngine.UI;

public class populateHiScore : MonoBehaviour {

	[SerializeField]Text one, two, three, four;
	
	public void populate(){
		
		
		int[] fill = checkScore._cs.getScoreArray();
		
		one.text=string.Empty;
		two.text=string.Empty;
		three.text=string.Empty;
		four.text=string.Empty;
		
		for(int i = 0; i < fill.Length; i++){
			
			displayString(fill[i], i);
		}
		
		
		
		
	}
	
	private void displayString(int number, int pos){
		
		// Scores of zero or less leave their field blank, and positions past 3 match no case.
		if(number > 0){
			
			switch(pos){
			
				case 0:
					one.text = "<b>" + number.ToString() + "</b>";
				break;	
				
				case 1:
					two.text = number.ToString();
				break;	
					
				case 2:
					three.text = number.ToString();
				break;	
					
				case 3:
					four.text = number.ToString();
				break;	
				
			}
			
		}
		
		
		
	}	
}
