/*
 * Debug menu for the scene, opened by a button that cycles through three states. The first is
 * closed. The second is a graphics page that raises or lowers Shader.globalMaximumLOD and the
 * quality level. The third is a content page that shows a growing number of character objects and
 * toggles a second ship.
 */
using UnityEngine;

public class ShipController : MonoBehaviour
{
    int menu = 0;
    int CharCount = 0;

    public GameObject[] Chars;
    public GameObject SecondShip;

    // Use this for initialization
    void Start()
    {
        // Starting LOD; the buttons below step it by 50 from here, so one press of +Shader gives
        // 400.
        Shader.globalMaximumLOD = 350;
    }

    void OnGUI()
    {
        // The caption also shows the page number. Presses go 0, 1, 2, then back to 0.
        if (GUI.Button(new Rect(80, 25, 65, 65), (menu == 0 ? "> Menu" : "V Menu") + menu))
        {
            menu++;
            if (menu > 2) menu = 0;
        }

        if (menu != 0)
        {

            GUILayout.BeginArea(new Rect(80, 90, 65, 300));
            if (menu == 1)
            {
                GUI.Label(new Rect(0, 0, 65, 20), Shader.globalMaximumLOD.ToString());
                if (GUI.Button(new Rect(0, 20, 65, 50), "+Shader"))
                {
                    Shader.globalMaximumLOD += 50;
                }
                if (GUI.Button(new Rect(0, 70, 65, 50), "-Shader"))
                {
                    Shader.globalMaximumLOD -= 50;
                }


                GUI.Label(new Rect(0, 120, 65, 20), QualitySettings.GetQualityLevel().ToString());
                if (GUI.Button(new Rect(0, 170, 65, 50), "+Quality"))
                {
                    QualitySettings.IncreaseLevel();
                }
                if (GUI.Button(new Rect(0, 220, 65, 50), "-Quality"))
                {
                    QualitySettings.DecreaseLevel();
                }
            }
            else if (menu == 2)
            {
                if (GUI.Button(new Rect(0, 0, 65, 50), "Chars"))
                {
                    // CharCount wraps from 10 back to 0. With fewer than ten Chars, counts past
                    // the array length leave all of them active.
                    CharCount++;
                    if (CharCount > 10) CharCount = 0;
                    UpdateChars();
                }
                if (GUI.Button(new Rect(0, 50, 65, 50), "Ship"))
                {
                    SecondShip.SetActive(!SecondShip.activeSelf);
                }
            }

            GUILayout.EndArea();
        }

    }

    /// <summary>
    /// Activates the first CharCount entries and deactivates the rest. For example, CharCount 3
    /// with five Chars turns on entries 0 to 2 and turns off 3 and 4.
    /// </summary>
    void UpdateChars()
    {
        for (int i = 0; i < Chars.Length; i++)
        {
            if (i < CharCount)
            {
                Chars[i].SetActive(true);
            }
            else
            {
                Chars[i].SetActive(false);
            }
        }
    }


}
