using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// UI helpers shared by every screen. Every method accepts missing widgets (null) and then does
/// nothing.
/// </summary>
public static class UITools
{
    #region 查找
    /// <summary>
    /// Finds the child at path (e.g. "Anchor/btn_closed") under go and returns its T, or null.
    /// isLog reports a missing child or component.
    /// </summary>
    public static T GetChildComponent<T>(GameObject go, string path, bool isLog = true) where T : Component
    {
        Transform child = FindChild(go, path, isLog);
        if (child == null)
        {
            return null;
        }
        T com = child.GetComponent<T>();
        if (com == null && isLog)
        {
            Debug.LogWarning(string.Format("GetChildComponent: {0} has no {1} at {2}", go.name, typeof(T).Name, path));
        }
        return com;
    }

    public static GameObject GetChild(GameObject go, string path)
    {
        Transform child = FindChild(go, path, true);
        return child != null ? child.gameObject : null;
    }

    private static Transform FindChild(GameObject go, string path, bool isLog)
    {
        if (go == null)
        {
            return null;
        }
        Transform child = string.IsNullOrEmpty(path) ? go.transform : go.transform.Find(path);
        if (child == null && isLog)
        {
            Debug.LogWarning(string.Format("GetChild: {0} has no child {1}", go.name, path));
        }
        return child;
    }

    /// <summary>
    /// The number right after prefix in the object's name: "Car3" with prefix "Car" gives 3. No
    /// number gives 0.
    /// </summary>
    public static int GetIdByObj(GameObject go, string prefix)
    {
        if (go == null)
        {
            return 0;
        }
        return GetIdByString(go.name, prefix);
    }

    public static int GetIdByString(string str, string prefix)
    {
        if (string.IsNullOrEmpty(str) || prefix == null || !str.StartsWith(prefix))
        {
            return 0;
        }
        int end = prefix.Length;
        while (end < str.Length && char.IsDigit(str[end]))
        {
            end++;
        }
        int id = 0;
        int.TryParse(str.Substring(prefix.Length, end - prefix.Length), out id);
        return id;
    }
    #endregion

    #region 点击
    /// <summary>
    /// A UIButton gets the callback in its onClick list; any other component gets it on the
    /// UIEventListener of its object.
    /// </summary>
    public static void AddOnclick(Component com, EventDelegate.Callback func)
    {
        if (com == null || func == null)
        {
            return;
        }
        UIButton btn = com as UIButton;
        if (btn != null)
        {
            EventDelegate.Add(btn.onClick, func);
            return;
        }
        UIEventListener.Get(com.gameObject).onClick += (go) => func();
    }

    public static void AddOnclick(Component com, UIEventListener.VoidDelegate func)
    {
        if (com == null || func == null)
        {
            return;
        }
        UIEventListener.Get(com.gameObject).onClick += func;
    }

    public static void AddDoubleOnclick(Component com, EventDelegate.Callback func)
    {
        if (com == null || func == null)
        {
            return;
        }
        UIEventListener.Get(com.gameObject).onDoubleClick += (go) => func();
    }
    #endregion

    #region 显示隐藏
    public static void setActive(GameObject go, bool active)
    {
        if (go != null && go.activeSelf != active)
        {
            go.SetActive(active);
        }
    }

    public static void setActive(Component com, bool active)
    {
        if (com != null)
        {
            setActive(com.gameObject, active);
        }
    }
    #endregion

    #region 文本 输入
    public static void SetLabText(UILabel lab, string str)
    {
        if (lab != null)
        {
            lab.text = str;
        }
    }

    public static void SetLabText(UILabel lab, int num)
    {
        SetLabText(lab, num.ToString());
    }

    public static string GetLabText(UILabel lab)
    {
        if (lab == null || lab.text == null)
        {
            return "";
        }
        return lab.text;
    }

    public static void ClearLab(UILabel lab)
    {
        SetLabText(lab, "");
    }

    public static void SetInputText(UIInput input, string str)
    {
        if (input != null)
        {
            input.value = str;
        }
    }

    public static void ClearInput(UIInput input)
    {
        SetInputText(input, "");
    }

    public static void SetInputDefaultText(UIInput input, string str)
    {
        if (input != null)
        {
            input.defaultText = str;
        }
    }

    public static string getInputText(UIInput input)
    {
        if (input == null || input.value == null)
        {
            return "";
        }
        return input.value;
    }

    /// <summary>
    /// 0 when the text is not a whole number.
    /// </summary>
    public static int getInputNumber(UIInput input)
    {
        int num = 0;
        int.TryParse(getInputText(input).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out num);
        return num;
    }

    public static float getInputFloat(UIInput input)
    {
        return ParseFloat(getInputText(input));
    }
    #endregion

    #region 控件
    public static void setSpriteName(UISprite sp, string spriteName, bool isPixelPerfect = false)
    {
        if (sp == null)
        {
            return;
        }
        sp.spriteName = spriteName;
        if (isPixelPerfect)
        {
            sp.MakePixelPerfect();
        }
    }

    public static void SetWidth(UIWidget widget, int width)
    {
        if (widget != null)
        {
            widget.width = width;
        }
    }

    public static void SetColor(UIWidget widget, Color color)
    {
        if (widget != null)
        {
            widget.color = color;
        }
    }

    /// <summary>
    /// Grey level 0..255 for red, green and blue; the alpha is kept.
    /// </summary>
    public static void SetColor(UIWidget widget, int value)
    {
        if (widget == null)
        {
            return;
        }
        float v = Mathf.Clamp01(value / 255f);
        SetColor(widget, new Color(v, v, v, widget.color.a));
    }

    public static void SetSlider(UIProgressBar slider, float value)
    {
        if (slider != null)
        {
            slider.value = value;
        }
    }

    /// <summary>
    /// Filled sprites and textures used as bars.
    /// </summary>
    public static void SetSlider(UIBasicSprite sp, float value)
    {
        if (sp != null)
        {
            sp.fillAmount = value;
        }
    }

    /// <summary>
    /// Loads the texture from Resources/tex/.
    /// </summary>
    public static void SetUITexture(UITexture tex, string texName)
    {
        if (tex == null || string.IsNullOrEmpty(texName))
        {
            return;
        }
        tex.mainTexture = Resources.Load<Texture>(StringDefine.GetTexturePrefabPath(texName));
    }

    public static void ClearUITexture(UITexture tex)
    {
        if (tex != null)
        {
            tex.mainTexture = null;
        }
    }

    /// <summary>
    /// Re-runs the widget's anchors, so an icon anchored to a label follows the label's new text.
    /// </summary>
    public static void UpdataObjs(UIWidget widget)
    {
        if (widget != null)
        {
            widget.UpdateAnchors();
        }
    }
    #endregion

    #region 列表
    /// <summary>
    /// Reuses the first hidden item of the pool, or clones template under parent and adds it to
    /// the pool. The item comes back shown.
    /// </summary>
    public static GameObject GetOneCached(List<GameObject> items, GameObject parent, GameObject template)
    {
        if (items == null)
        {
            return null;
        }
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i] != null && !items[i].activeSelf)
            {
                items[i].SetActive(true);
                return items[i];
            }
        }
        if (parent == null || template == null)
        {
            return null;
        }
        GameObject item = NGUITools.AddChild(parent, template);
        item.SetActive(true);
        items.Add(item);
        return item;
    }

    public static void HideAllItems(List<GameObject> items)
    {
        if (items == null)
        {
            return;
        }
        for (int i = 0; i < items.Count; i++)
        {
            setActive(items[i], false);
        }
    }

    public static void SetCachedItemHide(List<GameObject> items)
    {
        HideAllItems(items);
    }

    public static void GridReposition(UIGrid grid)
    {
        if (grid != null)
        {
            grid.Reposition();
        }
    }

    public static void ScrollResetPosition(UIScrollView scrollView)
    {
        if (scrollView != null)
        {
            scrollView.ResetPosition();
        }
    }

    /// <summary>
    /// Moves the scroll view at once so that target, shifted by (offsetX, offsetY), sits in the
    /// middle of the panel, along the axes the view can move on.
    /// </summary>
    public static void CenterOn(Transform target, UIScrollView scrollView, float offsetX, float offsetY)
    {
        if (target == null || scrollView == null || scrollView.panel == null)
        {
            return;
        }
        UIPanel panel = scrollView.panel;
        Transform panelTrans = panel.cachedTransform;
        Vector3[] corners = panel.worldCorners;
        Vector3 center = (corners[0] + corners[2]) * 0.5f;
        Vector3 offset = panelTrans.InverseTransformPoint(target.position) - panelTrans.InverseTransformPoint(center);
        offset.x += offsetX;
        offset.y += offsetY;
        if (!scrollView.canMoveHorizontally)
        {
            offset.x = 0f;
        }
        if (!scrollView.canMoveVertically)
        {
            offset.y = 0f;
        }
        offset.z = 0f;
        scrollView.MoveRelative(-offset);
    }
    #endregion

    #region Transform
    public static void SetTransformPosition(GameObject go, Vector3 pos)
    {
        if (go != null)
        {
            go.transform.localPosition = pos;
        }
    }

    public static void SetTransformPosition(Component com, Vector3 pos)
    {
        if (com != null)
        {
            com.transform.localPosition = pos;
        }
    }

    public static void SetTransformRotation(GameObject go, Vector3 euler)
    {
        if (go != null)
        {
            go.transform.localEulerAngles = euler;
        }
    }

    public static void SetTransformRotation(Component com, Vector3 euler)
    {
        if (com != null)
        {
            com.transform.localEulerAngles = euler;
        }
    }

    public static void SetTransformWorldRotation(GameObject go, Vector3 euler)
    {
        if (go != null)
        {
            go.transform.eulerAngles = euler;
        }
    }

    public static void SetTransformScale(GameObject go, Vector3 scale)
    {
        if (go != null)
        {
            go.transform.localScale = scale;
        }
    }

    public static void SetTransformScale(Component com, Vector3 scale)
    {
        if (com != null)
        {
            com.transform.localScale = scale;
        }
    }

    /// <summary>
    /// By default the child keeps its local position, rotation and scale.
    /// </summary>
    public static void setTransParent(Transform child, Transform parent, bool worldPositionStays = false)
    {
        if (child != null)
        {
            child.SetParent(parent, worldPositionStays);
        }
    }

    /// <summary>
    /// Parses the three strings of a DiyV3; a bad part gives 0.
    /// </summary>
    public static Vector3 converV3(string x, string y, string z)
    {
        return new Vector3(ParseFloat(x), ParseFloat(y), ParseFloat(z));
    }

    /// <summary>
    /// Invariant culture; null, empty or bad text gives 0.
    /// </summary>
    internal static float ParseFloat(string str)
    {
        float value = 0f;
        if (!string.IsNullOrEmpty(str))
        {
            float.TryParse(str.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }
        return value;
    }
    #endregion

    #region 层 材质 特效
    /// <summary>
    /// Sets the layer of go and of everything under it.
    /// </summary>
    public static void SetLayer(GameObject go, int layer)
    {
        if (go == null)
        {
            return;
        }
        Transform[] all = go.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < all.Length; i++)
        {
            all[i].gameObject.layer = layer;
        }
    }

    /// <summary>
    /// Puts go and its children on the layer of the UI it is parented to (the UI root's layer when
    /// it has no parent).
    /// </summary>
    public static void setUILayer(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        Transform parent = go.transform.parent != null ? go.transform.parent : GameUIManager.GetInstance().uiRootTransform;
        if (parent != null)
        {
            SetLayer(go, parent.gameObject.layer);
        }
    }

    public static void setUILayer(Component com)
    {
        if (com != null)
        {
            setUILayer(com.gameObject);
        }
    }

    /// <summary>
    /// Lets the particle systems of an effect follow the scale of the objects above them, so an
    /// effect placed under a scaled UI root keeps its size on screen.
    /// </summary>
    public static void setEffectScaleScript(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        ParticleSystem[] systems = go.GetComponentsInChildren<ParticleSystem>(true);
        for (int i = 0; i < systems.Length; i++)
        {
            ParticleSystem.MainModule main = systems[i].main;
            main.scalingMode = ParticleSystemScalingMode.Hierarchy;
        }
    }

    /// <summary>
    /// Shows the digit num on the particles of trans and its children: their material gets the
    /// number texture tex/num_{num}.
    /// </summary>
    public static void SetParticleSystemMaterialTransFromAndChild(Transform trans, int num)
    {
        if (trans == null)
        {
            return;
        }
        Texture tex = Resources.Load<Texture>(StringDefine.GetTexturePrefabPath(string.Format("num_{0}", num)));
        Renderer[] renders = trans.GetComponentsInChildren<Renderer>(true);
        for (int i = 0; i < renders.Length; i++)
        {
            if (renders[i].material != null)
            {
                renders[i].material.mainTexture = tex;
            }
        }
    }

    /// <summary>
    /// Switches every material of go's renderers to its variant named base + suffix from
    /// Resources/Materials (isSuffix true), or back to the base material (false).
    /// </summary>
    public static void SetMaterials(GameObject go, bool isSuffix, string suffix)
    {
        if (go == null || string.IsNullOrEmpty(suffix))
        {
            return;
        }
        Renderer[] renders = go.GetComponentsInChildren<Renderer>(true);
        for (int i = 0; i < renders.Length; i++)
        {
            Material[] mats = renders[i].materials;
            bool changed = false;
            for (int j = 0; j < mats.Length; j++)
            {
                if (mats[j] == null)
                {
                    continue;
                }
                string curName = mats[j].name.Replace(" (Instance)", "");
                string baseName = curName.EndsWith(suffix) ? curName.Substring(0, curName.Length - suffix.Length) : curName;
                string matName = isSuffix ? baseName + suffix : baseName;
                if (matName == curName)
                {
                    continue;
                }
                Material mat = Resources.Load<Material>(StringDefine.GetMaterialPrefabPath(matName));
                if (mat != null)
                {
                    mats[j] = mat;
                    changed = true;
                }
            }
            if (changed)
            {
                renders[i].materials = mats;
            }
        }
    }
    #endregion
}
