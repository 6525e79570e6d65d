/*
 * While A is held, every frame cross-fades the Animator on this object into the run state with a
 * 0.15 transition.
 */
using UnityEngine;

public class AnimatorMove : MonoBehaviour {
	private Animator animator;
	void Start () {
		animator=GetComponent<Animator>();
	}
	
	void Update () {
		//	模型移动动画
		if (Input.GetKey(KeyCode.A))
		{
			animator.CrossFade("run", 0.15f);
		}
	}
}
