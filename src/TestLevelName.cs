using UnityEngine;

public class TestLevelName : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Kept across scene loads so that the logging goes on in every level.
        DontDestroyOnLoad(this.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
        // Logs once every 500 frames rather than every frame.
        if (Time.frameCount % 500 == 0)
        {
            Debug.LogError("LeveName: " + Application.loadedLevelName);
            Debug.LogError("小关卡LeveName: " + xmGameData.GetChapterLevelNum());
        }
	}
}
