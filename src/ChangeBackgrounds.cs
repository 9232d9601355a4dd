/*
 * Shows at most one of eleven background objects for a game type and level index. Every background
 * is deactivated first. A positive game type then shows background0. Otherwise the index is
 * wrapped into the range 0 to 10 and selects one of background1 to background10.
 */
using UnityEngine;

public class ChangeBackgrounds : MonoBehaviour {
    public GameObject background0;
    public GameObject background1;
    public GameObject background2;
    public GameObject background3;
    public GameObject background4;
    public GameObject background5;
    public GameObject background6;
    public GameObject background7;
    public GameObject background8;
    public GameObject background9;
    public GameObject background10;

    public void change(int gameType, int index) {

        int nBaseInt = 10;   //有几组背景

        // Indexes above 10 wrap modulo 10, so 23 gives 3 and 20 gives 0, while 10 itself is kept.
        // A negative index matches no case and leaves every background hidden.
        int level = index;
        if (level > nBaseInt)
            level = level % nBaseInt;

        // Clearing all of them first keeps the previous choice from staying visible next to the
        // new one.
        background0.SetActive(false);
        background1.SetActive(false);
        background2.SetActive(false);
        background3.SetActive(false);
        background4.SetActive(false);
        background5.SetActive(false);
        background6.SetActive(false);
        background7.SetActive(false);
        background8.SetActive(false);
        background9.SetActive(false);
        background10.SetActive(false);

        // A positive game type overrides the level, and background0 is reached only through this
        // path.
        if (gameType > 0) {
            background0.SetActive(true);
            return;
        }

        switch (level) {
            case 1:
                background1.SetActive(true);
                break;
            case 2:
                background2.SetActive(true);
                break;
            case 3:
                background3.SetActive(true);
                break;
            case 4:
                background4.SetActive(true);
                break;
            case 5:
                background5.SetActive(true);
                break;
            case 6:
                background6.SetActive(true);
                break;
            case 7:
                background7.SetActive(true);
                break;
            case 8:
                background8.SetActive(true);
                break;
            case 9:
                background9.SetActive(true);
                break;
            // Both 0 and 10 land here, so a wrapped index such as 30 becomes 0 and also shows
            // background10.
            case 0:
            case 10:
                background10.SetActive(true);
                break;

        }
    }
}
