/// <summary>
/// Keeps a fixed-length high-score table in descending order. addScore finds the first entry the
/// new score beats, and reorderList inserts it there. The latest instance is kept in _cs.
/// </summary>
public class checkScore{

	private int[] myScores;
	public static checkScore _cs;

	public checkScore(int[] scores){
		myScores = scores;
		_cs = this;
	}

	public checkScore(){
		myScores = new int[4];
		foreach (int i in myScores) {
			myScores [i] = 0;
		}
		_cs = this;
	}

	public void addScore(int score){
		//check against static list in desc order.
		for (int i = 0; i < myScores.Length; i++) {
			if (score > myScores [i]) {
				reorderList (score, i);
				break;
			}
		}
	}

	/// <summary>
	/// The entry at pos and every later one move down by one, and the last is dropped. For example,
	/// [9,5,3,0] plus 6 becomes [9,6,5,3]. A score equal to an entry goes below it.
	/// </summary>
	private void reorderList(int number, int pos){
		int changeItem = myScores [pos];
		myScores[pos] = number;

		while(pos <(myScores.Length-1)){
			pos++;
			int temp = myScores[pos];
			myScores[pos] = changeItem;
			changeItem = temp;

		}
	}

	public int getScoreAtIndex(int index){
		return myScores [index];
	}

	public int[] getScoreArray(){
		return myScores;
	}
}
