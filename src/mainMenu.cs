/*
 * Draws a centered demo menu whose buttons load three named scenes or open an external sample
 * page, followed by a fixed list of the key controls; ExecuteInEditMode makes it draw in the
 * editor too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class mainMenu : MonoBehaviour
{
      public GUISkin _skin;
      public Rect windowRect = new Rect(20f, 20f, 120f, 50f);

      void Start()
      {

      }

      void OnGUI()
      {
            GUI.skin = _skin;
            // Centers the area on screen: a 1920-wide screen and a 120-wide window give a left
            // edge of 900.
            GUILayout.BeginArea(new Rect(Screen.width / 2 - windowRect.width / 2, Screen.height / 2 - windowRect.height / 2, windowRect.width, windowRect.height));
            GUILayout.BeginVertical("box");
            if (GUILayout.Button("Fake Heli Scene"))
            {
                  // Scenes load by name, so each must be added to the build settings.
                  Application.LoadLevel("fakeHeliScene");
            }
            if (GUILayout.Button("Apache Heli Scene"))
            {
                  Application.LoadLevel("DemoHeliScene");
            }
            if (GUILayout.Button("2D Apache Heli Scene"))
            {
                  Application.LoadLevel("DemoHeliScene2D");
            }

            // These labels only describe the controls; no input is read here.
            GUILayout.Label("KEY - W - Power UP");
            GUILayout.Label("KEY - S - Power Down (Keep down stop engine)");
            GUILayout.Label("KEY - D - Tilted Rotation Right");
            GUILayout.Label("KEY - A - Tilted Rotation Left");
            GUILayout.Label("KEY - ARROWS - <UP Down Left Right> No Power But affect the flight behavior");
            GUILayout.Label("KEY - SPACE - Rocket Launcher");
            GUILayout.Label("KEY - B - Machine Gun");
            GUILayout.Label("KEY - X - Bomb");
            GUILayout.Label("KEY - C - Change Camera");
            GUILayout.Label("KEY - Z - Keep Altitude");
            GUILayout.Label("KEY - L - Start/Stop Engine");
            GUILayout.Label("KEY - K - Hide/Show DashBoard");

            GUILayout.TextArea("Use W with care, if you keep it pressed for a long time the helicopter climbs too much in altitude");

            if (GUILayout.Button("Other examples not in the Pkg"))
            {
                  Application.OpenURL("http://www.samples.example/HeliSIMSample.html");
            }
            // The vertical group and the area must close in reverse order of opening.
            GUILayout.EndVertical();
            GUILayout.EndArea();
      }
}
