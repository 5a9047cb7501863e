using UnityEngine;
using UnityEngine.UI;

public enum GameOverButtonType {
	MULTIPLAYER,
}

/// <summary>
/// Sits on the Canvas and is kept across scene loads. Shows and hides the menu, game, game over
/// and multiplayer parts of both orientations, and takes the taps no other script handles.
/// </summary>
public class UIManager : MonoSingleton<UIManager> {

	public Animator menuAnimation;
	public Transform _mainMenuPanel_LS;
	public Transform _mainMenuPanel_PR;
	public Transform _inGamePanel_LS;
	public Transform _inGamePanel_PR;
	public Transform _triangularPanel_LS;
	public Transform _triangularPanel_PR;
	public GameObject loadingCover;
	public Image progress_Bar;

	/// <summary>
	/// The multiplayer panel last enabled (MultiplayerProxy sets it).
	/// </summary>
	public GameObject multiplayerPanel;
	public GameObject multiplayerPanel_LS;
	public GameObject multiplayerPanel_PR;

	public GameObject gameOverPanel;
	public Text gameOverNotice;
	public Text gameOverScore;
	public GameObject continueButton;
	public GameObject multiplayerButton;

	public GameObject multiplayerNotice;
	public Text multiplayerNoticeText;

	public Image soundButton;
	public Sprite soundOnSprite;
	public Sprite soundOffSprite;

	void Awake () {
		DontDestroyOnLoad (gameObject);
	}

	void Start () {
		VungleAds.instance.InitAds ();
	}

	public void ShowAll () {
		foreach (Transform panel in new Transform[] { _mainMenuPanel_LS, _mainMenuPanel_PR }) {
			panel.GetComponent<CanvasGroup> ().alpha = 1;
			panel.GetComponent<CanvasGroup> ().interactable = true;
		}
	}

	public void ShowGamePanel (bool show) {
		_inGamePanel_LS.GetComponent<CanvasGroup> ().alpha = show ? 1 : 0;
		_inGamePanel_PR.GetComponent<CanvasGroup> ().alpha = show ? 1 : 0;
	}

	public void ShowGameOverPanel (bool show, string notice, string score) {
		ShowGameOverPanel (show, false, notice, score);
	}

	/// <summary>
	/// The extra buttons start hidden; ShowGameOverButton shows them.
	/// </summary>
	public void ShowGameOverPanel (bool show, bool showContinue, string notice, string score) {
		gameOverPanel.SetActive (show);
		continueButton.SetActive (showContinue);
		multiplayerButton.SetActive (false);
		gameOverNotice.text = notice;
		gameOverScore.text = score;
	}

	public void ShowGameOverButton (GameOverButtonType button, bool show) {
		switch (button) {
		case GameOverButtonType.MULTIPLAYER:
			multiplayerButton.SetActive (show);
			break;
		}
	}

	public void ShowMultiplayerNotice (bool show, string notice) {
		multiplayerNotice.SetActive (show);
		multiplayerNoticeText.text = notice;
	}

	public void EnableMultiplayer (bool enable) {
		if (enable) {
			ChangeMultiplayerObject (Screen.height > Screen.width);
		} else {
			multiplayerPanel_LS.SetActive (false);
			multiplayerPanel_PR.SetActive (false);
		}
	}

	public void ChangeMultiplayerObject (bool isPortrait) {
		multiplayerPanel_PR.SetActive (isPortrait);
		multiplayerPanel_LS.SetActive (!isPortrait);
	}

	public void ChangeSprite (bool bgmOn) {
		soundButton.sprite = bgmOn ? soundOnSprite : soundOffSprite;
	}

	/// <summary>
	/// The Multiplayer tap.
	/// </summary>
	public void MultiplayerTapped () {
		MultiplayerController.instance.StartMatch ();
	}

	/// <summary>
	/// The Continue tap: plays an ad, and the run resumes when it ends (VungleAds). With no ad
	/// ready the game stays over.
	/// </summary>
	public void ContinueTapped () {
		if (!VungleAds.instance.ShowInterstitial ()) {
			Debug.Log ("No ad ready to continue with");
		}
	}
}
