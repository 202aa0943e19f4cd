/*
 * Static helpers shared across the game: squared distances between units, bullets and objects,
 * prefab loading from Resources by type, recursive layer, activity and destruction changes over
 * child transforms, NGUI click wiring and Japanese font adjustment, and timers built on local time
 * strings in "yyyy-MM-dd HH:mm:ss" form. Every time helper parses that format, so stored
 * timestamps should come from Now, Now24 or GetAddedTime. SetFont and SetFontSize share the static
 * labelList so that a label is enlarged at most once.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public static class Util
{
    /// <summary>
    /// Returns the squared planar distance, using x and y only and no square root, so callers must
    /// compare it against a squared range; points (0,0) and (3,4) give 25, not 5.
    /// </summary>
    public static float Distance(Unit a, Unit b)
    {
        return (b.GetCurPos().x - a.GetCurPos().x) * (b.GetCurPos().x - a.GetCurPos().x) +
            (b.GetCurPos().y - a.GetCurPos().y) * (b.GetCurPos().y - a.GetCurPos().y);
    }
    public static float Distance(Bullet a, Unit b)
    {
        return (b.GetCurPos().x - a.GetCurPos().x) * (b.GetCurPos().x - a.GetCurPos().x) +
            (b.GetCurPos().y - a.GetCurPos().y) * (b.GetCurPos().y - a.GetCurPos().y);
    }
    /// <summary>
    /// Same squared x/y distance, but reads the GameObject's transform position directly.
    /// </summary>
    public static float Distance(Unit a, GameObject b)
    {
        return (b.transform.position.x - a.GetCurPos().x) * (b.transform.position.x - a.GetCurPos().x) +
            (b.transform.position.y - a.GetCurPos().y) * (b.transform.position.y - a.GetCurPos().y);
    }

    /// <summary>
    /// Builds a Resources path from the enum name. Only Tile, Effect and UI read prefabName; the
    /// other types ignore it.
    /// </summary>
    public static GameObject CreateGameObject(GamePrefabType prefabType, string prefabName = "")
    {
        string path = "Prefabs/" + prefabType.ToString();

        if (prefabType == GamePrefabType.Tile)
        {
            // Tile needs a non-empty prefabName: "grass" becomes "Prefabs/Tile/TileGrass".
            prefabName = char.ToUpper(prefabName[0]) + prefabName.Substring(1);//첫문자를 대문자로 변경
            path += "/Tile" + prefabName;
        }
        else if (prefabType == GamePrefabType.Unit)
        {
            path += "/Unit";
        }
        else if (prefabType == GamePrefabType.CombatText)
        {
            path = "Prefabs/Unit/Damage";
        }
        else if (prefabType == GamePrefabType.Bullet)
        {
            path += "/Bullet";
        }
        else if (prefabType == GamePrefabType.Effect)
        {
            path = "Prefabs/Effect/" + prefabName;
        }
        else if (prefabType == GamePrefabType.UI)
        {
            path = "Prefabs/UI/" + prefabName;
        }
		else {
			// Any other type loads an effect prefab named after the type itself.
			path = "Prefabs/Effect/" + prefabType.ToString();
		}

        GameObject go = GameObject.Instantiate(Resources.Load(path)) as GameObject;

        if (go == null)
            Debug.Log("Error CreateGameObject, path:" + path);

		if(prefabType == GamePrefabType.Unit)
			go.SetActive(true);

		return go;
    }

    /// <summary>
    /// Sets the layer on every descendant, depth first, but not on parent itself.
    /// </summary>
    public static void SetLayer(Transform parent, LayerType lt)
    {
        foreach (Transform go in parent)
        {
            go.gameObject.layer = (int)lt;

            Util.SetLayer(go, lt);
        }
    }

	public static void DestroyChild(GameObject parent, bool recurrence = false)
	{
		DestroyChild(parent.transform, recurrence);
	}

	// Destroy - Recursive
	public static void DestroyChild(Transform parent, bool recurrence = false)
	{
		// Unity's Destroy waits until the end of the frame, so walking the live child list while
		// destroying still works, and the recursive pass still reaches grandchildren.
		foreach (Transform childTransform in parent)
		{
			GameObject.DestroyObject(childTransform.gameObject);
			if(recurrence)
				Util.DestroyChild(childTransform, true);
		}
	}
	// SetActive - Recursive
	public static void SetActiveChild(Transform parent, bool active, bool recurrence = false)
	{
		// Only children change; parent keeps its own active state. Without recurrence only direct
		// children are touched.
		foreach(Transform childTransform in parent)
		{
			childTransform.gameObject.SetActive(active);
			if(recurrence)
				Util.SetActiveChild(childTransform, active, true);
		}
	}

    /// <summary>
    /// A coroutine: shrinks sprite to height over runTime seconds, eased, a pixel at a time.
    /// </summary>
    public static IEnumerator UIWidgetHeightSizeTo(UISprite sprite, int height, float runTime)
    {
        // Total pixels to remove. A target taller than the sprite makes this negative, so lastPos
        // never reaches 0.5 and the sprite is left unchanged.
        float diffYPos = sprite.height - height;

        float acumTime = 0f;
        float prevDiffPos = 0f;
        float diffPos = 0f;
        float calcPos = 0f;
        float lastPos = 0f;
        while (acumTime < runTime)
        {
            acumTime += Time.deltaTime;
            calcPos = Interpolate.EaseInOutCubic(0, diffYPos, acumTime / runTime);
            diffPos = calcPos - prevDiffPos;
            prevDiffPos = calcPos;
            // lastPos carries the fractional remainder between frames, so eased sub-pixel steps
            // add up to whole pixels: steps of 0.3 then 0.4 reach 0.7, remove one pixel, and carry
            // -0.3 forward.
            lastPos += diffPos;
            while (lastPos >= 0.5f)
            {
                sprite.height = sprite.height - 1;
                lastPos--;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Always two decimals: 3.14159 gives "3.14".
    /// </summary>
    public static string ToString(float f)
    {
        return string.Format("{0:F2}", f);
    }

    public static void AddClickEventToUIManager(GameObject sender, string callback)
    {
		// 1.클래스의 인스턴스, 2.메서드의 이름
		EventDelegate ed = new EventDelegate(SingletonMono<UIManager>.Instance, callback);
        // The clicked sender is passed as the callback's single GameObject argument, so the named
        // UIManager method must take exactly one GameObject parameter.
        EventDelegate.Parameter param = new EventDelegate.Parameter();
        param.obj = sender;
        param.expectedType = typeof(GameObject);
		ed.parameters[0] = param;//생성할때 1개의 값이 포함되어 있지만 0으로 강제해줌

        // sender must carry a UIButton.
        EventDelegate.Add(sender.GetComponent<UIButton>().onClick, ed);
    }

	/// <summary>
	/// The target is the UnitItem on sender's parent, and the named method is bound with no
	/// parameter set here.
	/// </summary>
	public static void AddClickEvent(GameObject sender, string callback)
	{
		// 1.클래스의 인스턴스, 2.메서드의 이름
		EventDelegate ed = new EventDelegate(sender.transform.parent.GetComponent<UnitItem>(), callback);
		
		EventDelegate.Add(sender.GetComponent<UIButton>().onClick, ed);
	}

    #region 24시간 시간 비교
    /// <summary>
    /// Local time to the second, in the format that every time helper below parses.
    /// </summary>
    public static string Now24()
    {
        return System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
    }

    /// <summary>
    /// Remaining seconds are totalSec minus the seconds elapsed since time. For example, totalSec
    /// 300 with 100 elapsed gives 200, shown as 3 minutes 20 seconds with localized units. Under a
    /// minute, which includes negative values once the time is overdue, only seconds are shown.
    /// </summary>
    public static string GetDiffTime24(string time, int totalSec)
    {
        TimeSpan diff = System.DateTime.Parse(Now24()) - System.DateTime.Parse(time);

        int sec = totalSec - (int)diff.TotalSeconds;

        if (sec < 60)
        {
            return sec.ToString() + Locale.Text("s");
        }

        return string.Format("{0}{2} {1}{3}", sec / 60, sec % 60, Locale.Text("m"), Locale.Text("s"));
    }

    /// <summary>
    /// Same remainder as a number; it goes negative after expiry.
    /// </summary>
    public static int GetRemainSec24(string time, int totalSec)
    {
        TimeSpan diff = System.DateTime.Parse(Now24()) - System.DateTime.Parse(time);

        int sec = totalSec - (int)diff.TotalSeconds;

        return sec;
    }
    #endregion


    #region 시간 비교
    public static string Now()
    {
        return Now24();
    }

    public static string GetDiffTime(string time, int totalSec)
    {
        TimeSpan diff = System.DateTime.Parse(Now()) - System.DateTime.Parse(time);

        // Counts down from DataManager.AD_SHOW_DELAY_TIME.
        int sec = DataManager.AD_SHOW_DELAY_TIME - (int)diff.TotalSeconds;

        if (sec < 60)
        {
            return sec.ToString() + Locale.Text("s");
        }

        return string.Format("{0}{2} {1}{3}", sec / 60, sec % 60, Locale.Text("m"), Locale.Text("s"));
    }


    /// <summary>
    /// Positive when time lies in the past.
    /// </summary>
    public static int GetDiffSec(string time)
    {
        TimeSpan diff = System.DateTime.Parse(Now()) - System.DateTime.Parse(time);

        return (int)diff.TotalSeconds;
    }

    public static string GetRemainTime(string time, int secs)
    {
        TimeSpan diff = System.DateTime.Parse(Now()) - System.DateTime.Parse(time);

        int sec = 0;

        // A time that is not in the past leaves sec at 0 and reports "0s". For example, secs 125
        // with 5 elapsed gives 120, shown as 2 minutes 0 seconds.
        if (diff.TotalSeconds > 0)
        {
            sec = secs - (int)diff.TotalSeconds;
        }

        if (sec <= 0)
        {
            return string.Format("0{0}", Locale.Text("s"));
        }

        int min = 0;

        min = sec / 60;
        sec -= min * 60;

        return string.Format("{0}{1} {2}{3}", min, Locale.Text("m"), sec, Locale.Text("s"));
    }

    /// <summary>
    /// True once the elapsed seconds reach secs. Also true when time is now or in the future,
    /// because sec then stays 0.
    /// </summary>
    public static bool IsElapseTime(string time, int secs)
    {
        TimeSpan diff = System.DateTime.Parse(Now()) - System.DateTime.Parse(time);

        int sec = 0;

        if (diff.TotalSeconds > 0)
        {
            sec = secs - (int)diff.TotalSeconds;
        }

        if (sec > 0)
            return false;

        return true;
    }

    /// <summary>
    /// Output uses the same format, so it can be passed back into the other helpers.
    /// </summary>
    public static string GetAddedTime(string time, int addSecs)
    {
        DateTime dateTime = System.DateTime.Parse(time).AddSeconds(addSecs);

        return dateTime.ToString("yyyy-MM-dd HH:mm:ss");
    }
    #endregion

    /// <summary>
    /// True when finishTime is at or before now.
    /// </summary>
    public static bool IsOverTime(string finishTime)
    {
        TimeSpan diff = System.DateTime.Parse(finishTime) - System.DateTime.Parse(Now());


        if (diff.TotalSeconds > 0)
            return false;

        return true;
    }

    public static int GetRemainSecs(string finishTime)
    {
        TimeSpan diff = System.DateTime.Parse(finishTime) - System.DateTime.Parse(Now());

        int remainSecs = 0;
        // A TimeSpan's components share its sign, so this sum equals the truncated total seconds
        // and is negative once the time has passed; 1 day 2 min 3 s gives 86523.
        remainSecs += diff.Days * 24 * 60 * 60;
        remainSecs += diff.Hours * 60 * 60;
        remainSecs += diff.Minutes * 60;
        remainSecs += diff.Seconds;

        return remainSecs;
    }

    public static bool IsOverTime(string time, int totalSec)
    {
        // The first test reduces to elapsed < -100, meaning time is more than 100 s in the future.
        // For example, totalSec 60 with diff -150 gives -210 < -160, so the result is true.
        TimeSpan diff = System.DateTime.Parse(Now()) - System.DateTime.Parse(time);

        //음수일 때 너무 오래 전 데이터이면 지난 것으로 처리
        if ((diff.TotalSeconds - totalSec) < -(totalSec + 100))
        {
            return true;
        }

        // Otherwise the timer is over only once strictly more than totalSec seconds have passed.
        if (diff.TotalSeconds > totalSec)
        {
            return true;
        }

        return false;
    }

    public static bool isShowSystemPopup = false;
	
	// 정보창
    public static void ShowPopup(SystemPopupType pt, string description = "")
    {
        // Needs a root object named "UI Root" to parent the popup. The isShowSystemPopup flag is
        // set here but not reset by this method.
        GameObject parentObj = GameObject.Find("/UI Root");
        GameObject obj = GameObject.Instantiate(Resources.Load("Prefabs/UI/PopupSystem")) as GameObject;
        obj.transform.parent = parentObj.transform;

        PopupSystem system = obj.GetComponent<PopupSystem>();
        system.ShowPopup(pt, description);
        isShowSystemPopup = true;
    }

    #region TEXT 길이 구하기
    /// <summary>
    /// Counts '\n' characters only, so "a\nb" gives 1 and a lone '\r' is not counted.
    /// </summary>
    public static int GetLineCount(string text)
    {
        int cnt = 0;

        for(int iloop=0; iloop<text.Length; iloop++)
        {
            if(text[iloop] == '\n')
            {
                cnt++;
            }
        }

        return cnt;
    }

    public static bool IsEnglish(string text)
    {
        // Tests each character on its own against ASCII letters, digits, whitespace and
        // punctuation. An empty string returns true.
        System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@"^[a-zA-Z0-9\s\p{P}-%]*$");

        for (int i = 0; i < text.Length; i++)
        {
            string c = text[i].ToString();

            if (!r.IsMatch(c))
            {
                return false;
            }
        }

        return true;
    }

    //보통 한글은 2글자의 길이를 가지고 있기 때문에.
    public static int GetTextLength(string text)
    {
        // Only ASCII letters and digits count as 1; spaces, punctuation and every other character
        // count as 2, so "ab 한" gives 6.
        int textLength = 0;

        System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@"^[a-zA-Z0-9]*$");

        for(int i = 0; i<text.Length; i++)
        {
            string c = text[i].ToString();

            if(r.IsMatch(c))
            {
                textLength += 1;
            }
            else
            {
                textLength += 2;
            }
        }

        return textLength;
    }

    /// <summary>
    /// Acts only when the language is Japanese. It walks every descendant but never examines parent
    /// itself, and skips the name and info labels.
    /// </summary>
    static public void SetFont(Transform parent) 
    {
		foreach (Transform childTransform in parent)
		{
            UILabel label = childTransform.gameObject.GetComponent<UILabel>();
            if(label != null)
            {
                if (DataManager.language == SystemLanguage.Japanese)
                {
                    bool isNameLabel = label.name == "AllyName" || label.name == "OpponentName";
                    bool isInfoLabel = label.name == "InfoLabel" || label.name == "InfoValue";

                    if (!isNameLabel && !isInfoLabel)
                    {
                        // Non-English text gets the Japanese font, zero spacing and a one-time +6
                        // size. English text gets the Korean font at a fixed size of 14.
                        if (!IsEnglish(label.text))
                        {
                            label.bitmapFont = SingletonMono<UIManager>.Instance.jpnFont;
                            label.spacingX = 0;
                            SetFontSize(label, 6);
                        }
                        else
                        {
                            label.bitmapFont = SingletonMono<UIManager>.Instance.korFont;
                            label.fontSize = 14;
                        }
                    }
                }
            }

            Util.SetFont(childTransform);
        }
    }
    static List<UILabel> labelList = new List<UILabel>();
    /// <summary>
    /// labelList remembers every label already enlarged, so repeated SetFont passes over the same
    /// UI do not keep growing the font.
    /// </summary>
    static public void SetFontSize(UILabel label, int addSize)
    {
        for(int iloop=0; iloop<labelList.Count; iloop++)
        {
            if(labelList[iloop] == label)
            {
                return;
            }
        }

        // This one exact label text gets a fixed position and a size of 15 instead of the relative
        // increase.
        if (label.text == "インベントリの\r\n拡張:")
        {
            label.transform.localPosition = new Vector3(6.5f, 2.96f, 0);
            label.fontSize = 15;
        }
        else
        {
            label.fontSize += addSize;
        }

        labelList.Add(label);
    }
    #endregion

    /// <summary>
    /// Decided only by the device name containing "iPhone"; any other name is reported as Android.
    /// </summary>
    public static SystemOS GetOS()
    {
        string systemName = SystemInfo.deviceName;
        if(systemName.IndexOf("iPhone") != -1)
        {
            return SystemOS.iOS;
        }

        return SystemOS.Android;
    }

    public static Texture2D ScaleTexture(Texture2D source, int targetWidth, int targetHeight)
    { 
        // The result has mipmaps, but only level 0 is written; Apply then recalculates the other
        // levels and uploads them.
        var result = new Texture2D(targetWidth, targetHeight, source.format, true);
        var rpixels = result.GetPixels(0);
        var incX = (1.0f / targetWidth);
        var incY = (1.0f / targetHeight);
        
        for (int index = 0; index < rpixels.Length; index++)
        {
            // The flat index walks row by row: x is index % width and y is index / width (integer
            // division before Floor), then both are normalized. On a 4x4 target, index 6 samples
            // (0.5, 0.25).
            rpixels[index] = source.GetPixelBilinear(incX * ((float)index % targetWidth), incY * Mathf.Floor(index / targetWidth));
        }
        result.SetPixels(rpixels, 0);
        result.Apply();
        return result;
    }
}
