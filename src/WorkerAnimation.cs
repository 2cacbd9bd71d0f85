/*
 * Spawns a worker sprite from a Resources prefab as a child and drives its Animator flags for
 * working and learning. When animationName is "body", working also spawns a car body child, which
 * stopping work or hiding removes. The learning coroutines wait each frame until ShowWorker has
 * created the animator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WorkerAnimation : MonoBehaviour {
	public bool flipX;
	public string animationName;

	GameObject worker;
	Animator animator;
	GameObject optProgress;
	private bool isMailTowerAnimation;
	private string learnAnimationName = "learn";

	private void Start() {
		isMailTowerAnimation = animationName == "body";
	}

	public void ShowWorker() {
		// Repeat calls return here instead of spawning a second worker.
		if (worker != null) {
			return;
		}
		worker = (GameObject)Instantiate(Resources.Load("Animations/Worker animation"), transform);
		worker.GetComponent<SpriteRenderer>().flipX = flipX;
		animator = worker.GetComponent<Animator>();
	}

	public void HideWorker() {
		Destroy(worker);
		worker = null;
		if (isMailTowerAnimation) {
			Destroy(optProgress);
			optProgress = null;
		}
	}

	public void StartWorkingAnimation() {
		// ShowWorker must run first, since animator stays null until then.
		animator.SetBool(animationName, true);
		// The null check keeps repeated starts from stacking car bodies.
		if (isMailTowerAnimation && optProgress == null) {
			optProgress = (GameObject)Instantiate(Resources.Load("Animations/Car body"), transform);
		}
	}

	public void StopWorkingAnimation() {
		animator.SetBool(animationName, false);
		if (optProgress) {
			Destroy(optProgress);
			optProgress = null;
		}
	}

	public IEnumerator StartLearningAnimation() {
		while (animator == null) {
			yield return null;
		}
		// This clears the working flag, so working and learning are not both set.
		StopWorkingAnimation();
		animator.SetBool(learnAnimationName, true);
	}

	public IEnumerator StopLearningAnimation() {
		while (animator == null) {
			yield return null;
		}
		animator.SetBool(learnAnimationName, false);
	}
}
