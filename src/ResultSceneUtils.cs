using UnityEngine;
using Assets;
using UnityEngine.UI;

/// <summary>
/// Calculates cash player gained basing on score and fill result scene with the score results.
/// </summary>
public class ResultSceneUtils : MonoBehaviour {

	public Sprite [] stars;

	// Use this for initialization
	void Start () {

		//Get data
		ISongSource songSource = SongTextDatabase.Instance ();
		SongModel currentSongModel = songSource.GetSongById (SongVariables.currentSongId);
		
		int prize = 0;

		UniRateGUIScript.StartRating (SongVariables.resultScore);



		//Calculating prize if score is higher than before
		if (SongVariables.resultScore > currentSongModel.Percentage) {
			// Only the improvement is paid. Example: previous best 60, new 80 gives (80-60)/4 = 5.
			prize = (SongVariables.resultScore - currentSongModel.Percentage) / 4; //1/4 of score gained is added to your cash

			//Update DB
			currentSongModel.Percentage = SongVariables.resultScore;
			currentSongModel.Stars = SongVariables.resultStars;

			// Learn-mode results raise the in-memory record and pay a prize but are never saved.
			if(!SongVariables.learn)
				songSource.AddOrReplaceSong(currentSongModel);

			PaymentVariables.AddPlayersCash(prize);
		} else {
			// A score that does not beat the best still pays. Example: 70/8 = 8 with integer
			// division.
			prize = SongVariables.resultScore/8; //Otherwise you get 1/8 of score
			PaymentVariables.AddPlayersCash(prize);
		}


		GameObject.Find ("Cash").GetComponent<Text>().text = prize.ToString();


		//Fill scene with data
		stars = Resources.LoadAll<Sprite>("SongStars");
		
		GameObject.Find("SongTitle").GetComponent<Text>().text = currentSongModel.Name;
		GameObject.Find("Author").GetComponent<Text>().text = currentSongModel.Author;
		GameObject.Find("Percentage").GetComponent<Text>().text = SongVariables.resultScore + "%";
		
		// stars[0] is the filled sprite and stars[1] the empty one; any value other than 1 to 3
		// shows all empty.
		if(SongVariables.resultStars == 3)
		{
			GameObject.Find("Star1").GetComponent<Image>().sprite = stars[0];
			GameObject.Find("Star2").GetComponent<Image>().sprite = stars[0];
			GameObject.Find("Star3").GetComponent<Image>().sprite = stars[0];
		}
		else if (SongVariables.resultStars == 2)
		{
			GameObject.Find("Star1").GetComponent<Image>().sprite = stars[0];
			GameObject.Find("Star2").GetComponent<Image>().sprite = stars[0];
			GameObject.Find("Star3").GetComponent<Image>().sprite = stars[1];
		}
		else if (SongVariables.resultStars == 1)
		{
			GameObject.Find("Star1").GetComponent<Image>().sprite = stars[0];
			GameObject.Find("Star2").GetComponent<Image>().sprite = stars[1];
			GameObject.Find("Star3").GetComponent<Image>().sprite = stars[1];
		}
		else
		{
			GameObject.Find("Star1").GetComponent<Image>().sprite = stars[1];
			GameObject.Find("Star2").GetComponent<Image>().sprite = stars[1];
			GameObject.Find("Star3").GetComponent<Image>().sprite = stars[1];
		}


		//on exit set default values
		SongVariables.resultScore = -1;
		// Resetting after display stops a later visit to this scene from paying the same result
		// again.
		SongVariables.resultStars = -1;

	}
}
