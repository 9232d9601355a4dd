/*
 * Picks a theme object for a boss stage or a level, applies its ambient light, and instantiates
 * its background and its camera effect. It then stores the Theme component, which the static
 * m_chooseTheme reads back by finding the object named colorScheme.
 */
using System;
using UnityEngine;

public class ChangeThemes : MonoBehaviour {
	public GameObject m_BackGroundParent;
	public GameObject m_BackGroundBase;
	public GameObject m_BossTheme;
	public GameObject[] m_Themes;
	public Theme m_chooseThemeInstance;

	/// <summary>
	/// This is static and is overwritten with m_Themes.Length on each change call, so getLevelType
	/// wraps by the theme count from the last call.
	/// </summary>
	private static int nBaseInt = 10;   //有几组背景

	public static Theme m_chooseTheme {
		get {
			return GameObject.Find ("colorScheme").GetComponent<ChangeThemes> ().m_chooseThemeInstance;
		}
	}

	void Start () {
	}

	public static int getLevelType(int i) {
		return i % nBaseInt;
	}

	public void change(int gameType, int index) {
		//gameType 用来：boss还是正常白天黑夜背景；true:是boss
		//index：背景和当前对应的关卡号

		nBaseInt = m_Themes.Length;

		m_chooseThemeInstance = null;
		m_BackGroundBase.SetActive (false);

		GameObject theme = null;

		int level = index;
		// Indexes past the last theme wrap modulo the theme count; with 7 themes, index 9 gives 2.
		if (level > nBaseInt-1)
			level = getLevelType (level);

		//gameType>0表示是boss关
		if(gameType>0)
		{
			theme = m_BossTheme;
		}
		else{
			if(level >=0 && level<m_Themes.Length)
			{
				theme = m_Themes [level];
			}
		}

		//根据关卡设置背景
		Theme themeInstance = theme.GetComponent<Theme> ();

		// A light equal to transparent black counts as unset, so m_baseLight is used instead.
		if (!themeInstance.m_ThemeLight.Equals (new Color (0, 0, 0, 0))) {
			RenderSettings.ambientLight = themeInstance.m_ThemeLight;
		} else {
			RenderSettings.ambientLight = themeInstance.m_baseLight;
		}

		if (themeInstance.m_BackGround != null) {
			GameObject.Instantiate (themeInstance.m_BackGround, m_BackGroundParent.transform);
		}
		if (themeInstance.m_Effect != null) {
			GameObject camera = GameObject.Find ("Main Camera");
			GameObject.Instantiate (themeInstance.m_Effect, camera.transform);
		}
		// This is set last after being cleared at the start, so m_chooseTheme reads null if an
		// earlier step throws.
		m_chooseThemeInstance = themeInstance;

	}
}
