using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using Random = UnityEngine.Random;

public delegate void GameControllerDelegate(GameController source);

public class GameController : MonoBehaviour {
	public GameControllerDelegate GameOver;
	
	public AdsController AdsController;
	public SideScroller SideScroller;
	public CanvasRenderer StartPanel;
	public CanvasRenderer EndPanel;
	public CanvasRenderer AdPanel;
	public Text AdPanelCountdownText;
	public LevelBounds LevelBounds;
	public GroundGenerator GroundGenerator;
	public Timer Timer;
	public Sheepdog Sheepdog;
	public BoidController BoidController;
	public SheepSoundController SheepSoundController;
	public AudioSource LostSoundSource;
	
	private bool lockDelay = false;
	
	// Use this for initialization
	void Start() {
		// Hide sheeps for start game
		BoidController.gameObject.SetActive(false);
		
		// Prepare game
		PrepareGame();
	}
	
	public void PrepareGame() {
		// AdCountdown calls back here after showing the ad, so the start panel only appears once
		// no interstitial is allowed.
		if (AdsController.InterstitialAdAllowed()) {
			// Show info
			AdPanel.gameObject.SetActive(true);
			EndPanel.gameObject.SetActive(false);
			
			// Start ad counter
			StartCoroutine("AdCountdown");
		} else {
			// Stop game to reset game objects
			StopGame();
			
			// Show start panel
			StartPanel.gameObject.SetActive(true);
			EndPanel.gameObject.SetActive(false);
			AdPanel.gameObject.SetActive(false);
			
			// Reset timer
			Timer.ResetTimer();
		}
	}
	
	/// <summary>
	/// Subscribes to DidExitBounds, which only StopGame removes, so each round must end in StopGame
	/// or the handler runs twice.
	/// </summary>
	public void StartGame() {
		// Start recording
		Everyplay.StartRecording();
		
		// Hide banner
		AdsController.HideBottomBanner();
		
		// Start playing sound
		SheepSoundController.StartSound();
		
		// Listen for events
		LevelBounds.DidExitBounds += OnDidExitBounds;
		
		// Hide panels
		StartPanel.gameObject.SetActive(false);
		EndPanel.gameObject.SetActive(false);
		
		// Show sheepdog
		Sheepdog.gameObject.SetActive(true);
		
		// Reset ground
		GroundGenerator.Reset();
		
		// Show sheeps
		if (!BoidController.gameObject.activeSelf) {
			// Setup and show boids
			BoidController.gameObject.SetActive(true);
		} else {
			// The flock stays inactive until the first round; later rounds reset the active flock
			// instead.
			BoidController.Reset();
		}
		
		// Reset and start scrolling
		SideScroller.Reset();
		// StopGame sets this to zero, freezing the ground between rounds.
		SideScroller.Speed = 2.0f;
		
		// Start and show timer
		Timer.StartTimer();
	}
	
	/// <summary>
	/// Also runs from PrepareGame before any round; removing a handler that was never added is
	/// harmless in C#.
	/// </summary>
	public void StopGame() {
		// Stop recording
		Everyplay.StopRecording();
		
		// Show banner
		AdsController.ShowBottomBanner();
		
		// Stop sheep sound
		SheepSoundController.StopSound();
		
		// Stop listening
		LevelBounds.DidExitBounds -= OnDidExitBounds;
		
		// Show end panel
		StartPanel.gameObject.SetActive(false);
		EndPanel.gameObject.SetActive(true);
		
		// Hide sheepdog
		Sheepdog.gameObject.SetActive(false);
		
		// Stop scrolling around
		SideScroller.Speed = 0.0f;
		
		// Stop timer
		Timer.StopTimer();
		
		// Set Everyplay meta data
		if (Timer.Time > 1) {
			Everyplay.SetMetadata("time", Timer.Time);
		}
	}
	
	IEnumerator EveryplayStopRecording() {
		yield return new WaitForSeconds(1.5f);
		Everyplay.StopRecording();
	}
	
	IEnumerator AdCountdown() {
		// Shows 3, 2, 1 one second apart before the ad.
		for (int i = 3; i > 0; i--) {
			AdPanelCountdownText.text = i.ToString();
			yield return new WaitForSeconds(1);
		}
		
		AdsController.ShowInterstitialAd();
		PrepareGame();
	}
	
	/// <summary>
	/// The first sheep to leave ends the round.
	/// </summary>
	void OnDidExitBounds(LevelBounds source, BoidFlocking boid) {
		if (lockDelay) {
			return;
		}
		
		// Play kaboom sound
		LostSoundSource.Play();
		
		// GameOverDelay ends the round
		StartCoroutine("GameOverDelay");
	}
	
	IEnumerator GameOverDelay() {
		lockDelay = true;
		
		yield return new WaitForSeconds(2.0f);
		Debug.Log ("Game Over");
		
		if (GameOver != null) {
			GameOver(this);
		}
		
		lockDelay = false;
		StopGame();
	}
}
