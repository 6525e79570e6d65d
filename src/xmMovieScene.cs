/*
 * After a one-second wait, plays movies.mp4 full screen only on the first launch, which the
 * isStartPlay key records, and then loads the Menu scene.
 */
using UnityEngine;
using System.Collections;

public class xmMovieScene : MonoBehaviour {
		
	IEnumerator Start () {
		yield return new WaitForSeconds(1f);
		PlayMovies();
	}

	void PlayMovies(){
		if (!PlayerPrefs.HasKey("isStartPlay")){
			PlayerPrefs.SetInt("isStartPlay",2);
			Handheld.PlayFullScreenMovie("movies.mp4",Color.black,FullScreenMovieControlMode.Full);
			Load();
		}else{
				Application.LoadLevel("Menu");
		}
		 	
	}
	void Load(){
		Application.LoadLevel("Menu");
	}
}
