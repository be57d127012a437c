/*
 * The aircraft's health on the HUD (the HealthBar object). Enemy bullets lower CurrentHealth and call
 * gameCalculation, which shows what is left (this object's text, and the bar's width when a bar is
 * set) and, at zero, fails the mission through the aircraft.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour {

	public float MaxHealth = 10f;
	public float CurrentHealth = 10f;
	public Transform bar;

	private float barWidth;
	private TextMesh text;

	void Start () {
		CurrentHealth = MaxHealth;
		text = GetComponent<TextMesh>();
		if (bar != null)
			barWidth = bar.localScale.x;
		gameCalculation();
	}

	public void gameCalculation()
	{
		if (CurrentHealth < 0)
			CurrentHealth = 0;
		if (text != null)
			text.text = "Health " + CurrentHealth + "/" + MaxHealth;
		if (bar != null)
			bar.localScale = new Vector3(barWidth * CurrentHealth / MaxHealth, bar.localScale.y, bar.localScale.z);

		if (CurrentHealth <= 0 && !GameConstants.isGameOver) {
			Debug.Log("Health over");
			GameConstants.isGameOver = true;
			GameObject.FindGameObjectWithTag("Player").GetComponent<AirCraftHandler>().ShowMissionStatMessage("Health Over", "MissionFailed");
		}
	}
}
