/*
 * Runs the end-of-round summary panel. Start looks up the backgrounds, buttons and text fields by
 * child name. Show makes the panel visible with the success or failure background. The setters
 * write the headshot, reward, objective and total-points values into the cached text fields.
 */
using UnityEngine;

public class GameOverDialog : MonoBehaviour {
	public DialogButton nextButton;
	public DialogButton restartButton;

	private GameObject bg_fail;
	private GameObject bg_complete;
	private TextMesh text_headshot_value;
	private TextMesh text_reward_value;
	private TextMesh text_target_objective;
	private TextMesh text_total_points_value;

	private int headshots = 0;

	/// <summary>
	/// Each child must exist under exactly these names, because a missing one makes the lookup
	/// return null and the chained call throws. The buttons found here replace any assigned in the
	/// Inspector.
	/// </summary>
	void Start() {
		bg_fail = transform.FindChild("gameover_failed_bg").gameObject;
		bg_complete = transform.FindChild("gameover_complete_bg").gameObject;
		nextButton = transform.FindChild("gameover_button_next").GetComponent<DialogButton>();
		restartButton = transform.FindChild("gameover_button_restart").GetComponent<DialogButton>();

		text_headshot_value = transform.FindChild("text_headshot_value").GetComponent<TextMesh>();
		text_reward_value = transform.FindChild("text_reward_value").GetComponent<TextMesh>();
		text_target_objective = transform.FindChild("text_target_objective").GetComponent<TextMesh>();
		text_total_points_value = transform.FindChild("text_total_points_value").GetComponent<TextMesh>();
	
	}
	
	/// <summary>
	/// Both backgrounds are switched off first, so only one is visible even when Show is called
	/// repeatedly. The fields are filled in Start, so Show must not run before it.
	/// </summary>
	public void Show(bool success){
		gameObject.SetActive (true);
		bg_fail.SetActive (false);
		bg_complete.SetActive (false);

		if (success) {
			bg_complete.SetActive(true);
		} else {
			bg_fail.SetActive(true);
		}
		restartButton.gameObject.SetActive (true);
		gameObject.SetActive (true);
	}

	public void Hide(){
		gameObject.SetActive (false);
	}

	public void SetHeadshotText(int value){
		// Adding string.Empty turns the number into text, so 7 becomes "7".
		headshots = value;
		text_headshot_value.text = value + string.Empty;
	}

	public int GetHeadshots(){
		return headshots;
	}

	public void SetRewardValue(string value){
		text_reward_value.text = value;
	}

	public void SetTargetObjectiveText(string value){
		text_target_objective.text = value;
	}

	public void SetTotalPoints(string value){
		text_total_points_value.text = value;
	}

}
