/*
 * Regenerates stamina on a timer and shows the countdown and the current count. The time of the
 * last gain is stored in PlayerPrefs as a text stamp under "LastSpiritAddTime", and the literal
 * "null" there means no timer is running. Start and every Update reload that stamp and parse it
 * with the invariant culture, or start a new timer from now. Each frame, Update credits one point
 * per whole interval elapsed, caps the total at the configured maximum, and can restart a game
 * that was waiting for stamina.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class TiliUpdate : MonoBehaviour
{
    //体力固定回复
    public Text timeText;

    public Text countText;

    // Start is called before the first frame update
    DateTime _timeLastAdd;

    void Start()
    {
        string lastSpiritRecoverTime = PlayerPrefs.GetString("LastSpiritAddTime", "null");
        System.Threading.Thread.CurrentThread.CurrentCulture =
        CultureInfo.InvariantCulture;
        if (!lastSpiritRecoverTime.Equals("null"))
        {
            // The format, including its three spaces, must match the one used when writing, or
            // ParseExact throws.
            _timeLastAdd = DateTime.ParseExact(lastSpiritRecoverTime, "yyyy-MM-dd   HH:mm:ss", CultureInfo.InvariantCulture);
        }
        else
        {
            _timeLastAdd = DateTime.Now;
            PlayerPrefs.SetString("LastSpiritAddTime", _timeLastAdd.ToString("yyyy-MM-dd   HH:mm:ss"));
        }
        if (PlayerPrefs.GetInt("currentSpirit", -1) != -1)
        {
            Base.currentSpirit = PlayerPrefs.GetInt("currentSpirit", 0);
        }
    }

    // Update is called once per frame
    void Update()
    {
        int spiritGet = 1;
        // respiritTime is the regeneration interval in seconds.
        int respiritTime = Config.Instance.vardata.getInt(Config.RespiritTime, "NULL");
        int spiritmax = Config.Instance.vardata.getInt(Config.SpiritMax, "NULL");
        // Values below 2 are reloaded from the "currentSpirit" PlayerPrefs entry on every frame.
        if (Base.currentSpirit < 2) {
            Base.currentSpirit = PlayerPrefs.GetInt("currentSpirit", 0); 
        }
        if (Base.currentSpirit < spiritmax)
        {
            string lastSpiritRecoverTime = PlayerPrefs.GetString("LastSpiritAddTime", "null");
            System.Threading.Thread.CurrentThread.CurrentCulture =
            CultureInfo.InvariantCulture;
            if (!lastSpiritRecoverTime.Equals("null"))
            {
                _timeLastAdd = DateTime.ParseExact(lastSpiritRecoverTime, "yyyy-MM-dd   HH:mm:ss", CultureInfo.InvariantCulture);
            }
            else {
                _timeLastAdd = DateTime.Now;
                PlayerPrefs.SetString("LastSpiritAddTime", _timeLastAdd.ToString("yyyy-MM-dd   HH:mm:ss"));
            }
            TimeSpan ts = DateTime.Now - _timeLastAdd;
            int iIntervalSeconds = (int)ts.TotalSeconds;
            if (iIntervalSeconds < 0)
                iIntervalSeconds = 0;
            // Splits the time left: an interval of 300 with 130 elapsed leaves 170, shown as
            // 02:50. Once overdue the remainder is negative, and both parts are clamped to 0.
            int minutes = (respiritTime - iIntervalSeconds) / 60;
            int sec = (respiritTime - iIntervalSeconds) % 60;
            if (minutes < 0)
                minutes = 0;
            if (sec < 0)
                sec = 0;
            bool restart = false;
            //添加的体力数
            if (iIntervalSeconds > respiritTime)
            {
                // Counts whole intervals elapsed: 700 seconds at 300 gives 2 points.
                int spiritMul = iIntervalSeconds / respiritTime;
                // A restart is queued only if stamina was empty and the mc instance is not active.
                if (Base.currentSpirit == 0 && !SingletonManager<mc>.Instance.isActive)
                {
                    restart = true;
                }
                //添加后的体力数时最大体力，且原本体力不是最大值
                if (Base.currentSpirit + spiritGet * spiritMul > spiritmax && Base.currentSpirit < spiritmax)
                {
                    SingletonManager<mc>.Instance.setPrefs("spirit", spiritmax);
                }
                //原先体力不是最大值
                else if (Base.currentSpirit < spiritmax)
                {
                    Base.currentSpirit = Base.currentSpirit + spiritGet * spiritMul;
                    SingletonManager<mc>.Instance.setPrefs("spirit", Base.currentSpirit);
                }
                SingletonManager<mc>.Instance.setPrefs("spirit", Base.currentSpirit);
                iIntervalSeconds -= respiritTime;
                // The next interval is counted from now, so any time past the last whole interval
                // is not carried over.
                _timeLastAdd = DateTime.Now;
                PlayerPrefs.SetString("LastSpiritAddTime", _timeLastAdd.ToString("yyyy-MM-dd   HH:mm:ss"));
            }
            timeText.text = string.Format("{0:D2}:{1:D2}", minutes, sec);
            timeText.gameObject.SetActive(true);
            //死亡后一段时间时间到了，立即复活
            if (restart)
            {
                SingletonManager<mc>.Instance.Restart();
            }
        }
        else {
            timeText.text = "MAX";
            timeText.gameObject.SetActive(true);
            // At the maximum the stamp is cleared, so the countdown starts fresh once stamina next
            // falls below the maximum.
            PlayerPrefs.SetString("LastSpiritAddTime", "null"); 
        }

        countText.text = Base.currentSpirit.ToString();
    }
}
