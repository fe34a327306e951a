/*
 * Renders car models into RenderTextures for UI textures. On the first request for a car id, it
 * builds a holder object far from the scene under the "SingletonMono" object. The holder has a
 * camera that sees only layer 11, an optional spot light read from the car's config, and the car
 * prefab with physics turned off. The result is cached by car id and reused on later calls. Every
 * call, new or cached, starts a coroutine that deactivates the holder three seconds later.
 */
using LitJson;
using NTFrame;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RenderItem : MonoBehaviour
{

}

public class RenderManager : SingletonMono<RenderManager>
{
    /// <summary>
    /// Render setups by car id; nothing in this class removes entries.
    /// </summary>
    Dictionary<int, UIRenderItem> _carDic = new Dictionary<int, UIRenderItem>();
    /// <summary>
    /// Each holder is placed at X 2000, Z 2000; Y starts at 5 and rises by 100 per new car, so
    /// holders sit 100 units apart, e.g. 5, 105, 205.
    /// </summary>
    private int _OffsetX = 2000;
    private int _OffsetZ = 2000;
    private int _OffsetY = 5;

    private Transform _UIRootTransform;

    public void OnClearObjs()
    {

    }


    /// <summary>
    /// Looked up by the name "SingletonMono" on first access and cached; every holder is parented
    /// under it.
    /// </summary>
    public Transform uiRootTransform
    {
        get
        {
            if (_UIRootTransform == null)
            {
                GameObject go = GameObject.Find("SingletonMono");
                _UIRootTransform = go.transform;
            }
            return _UIRootTransform;
        }
    }

    /// <summary>
    /// 注册车的RTT
    /// </summary>
    public void SetRenderTex(UITexture uitexture, int id, int size)
    {
        // An unknown car id returns at once, leaving the UI texture as it was.
        CardData cardData = CarManager.GetInstance().GetDataById(id);
        if (cardData == null)
        {
            return;
        }
        UIRenderItem data = null;
        if (_carDic.ContainsKey(id))
        {
            data = _carDic[id];
        }
        else
        {
            GameObject go = new GameObject(cardData.id.ToString());
            go.transform.parent = uiRootTransform.gameObject.transform;
            UITools.SetTransformPosition(go, new Vector3(_OffsetX, _OffsetY, _OffsetZ));

            // Square texture of the first requested size with a 16-bit depth buffer; later calls
            // for the same id reuse it whatever size they pass.
            RenderTexture render = new RenderTexture(size, size, 16);
            render.format = RenderTextureFormat.ARGB32;

            Camera renderCamera = (new GameObject("camera")).AddComponent<Camera>();

            UITools.setTransParent(renderCamera.transform, go.transform, true);
            UITools.SetTransformPosition(renderCamera.transform, new Vector3(0f, 0f, 0f));
            UITools.SetTransformRotation(renderCamera.transform, new Vector3(0f, 0f, 0f));
            UITools.SetTransformScale(renderCamera.transform, new Vector3(1f, 1f, 1f));

            renderCamera.clearFlags = CameraClearFlags.SolidColor;
            // The camera, the light and the car (set to layer 11 below) share layer 11, so only
            // this car is drawn, over a fully transparent background.
            renderCamera.cullingMask = 1 << 11;
            renderCamera.fieldOfView = 45;
            renderCamera.backgroundColor = new Color(0f, 0f, 0f, 0f);
            renderCamera.targetTexture = render;

            List<Vector3> lightVs = new List<Vector3>();
            float lightIntensity = 8f;
            // The light string is split on ';'. Entries 0 and 1 are the position and rotation
            // vectors, and any later non-empty entry is read as the intensity, so the last one
            // wins. Example: "p;r;10" gives intensity 10, and a failed parse sets it to 0.
            if (!string.IsNullOrEmpty(cardData.light))
            {
                string[] lightarr = cardData.light.Split(';');
                if (lightarr != null && lightarr.Length > 0)
                {
                    for (int i = 0; i < lightarr.Length; i++)
                    {
                        string lightEntry = lightarr[i];
                        if (!string.IsNullOrEmpty(lightEntry))
                        {
                            if (i == 0 || i == 1)
                            {
                                Vector3 light = ClientTools.GetVector3ByString(lightEntry);
                                lightVs.Add(light);
                            }
                            else
                            {
                                float.TryParse(lightEntry, out lightIntensity);
                            }

                        }
                    }
                }
            }

            // A light is added only when both the position and the rotation were read.
            if (lightVs != null && lightVs.Count >= 2)
            {
                var lightGo = new GameObject("light");
                UITools.setTransParent(lightGo.transform, go.transform, true);
                UITools.SetTransformPosition(lightGo.transform, lightVs[0]);
                UITools.SetTransformRotation(lightGo.transform, lightVs[1]);
                UITools.SetTransformScale(lightGo.transform, new Vector3(1f, 1f, 1f));

                var light = lightGo.AddComponent<Light>();
                light.type = LightType.Spot;
                light.range = 24.62f;
                light.spotAngle = 56f;
                light.intensity = lightIntensity;
                light.bounceIntensity = 0f;
                light.cullingMask = 1 << 11;
            }

            var carModel = Instantiate(Resources.Load(StringDefine.GetCarPrefabPath(cardData.model_name))) as GameObject;

            // Making the body kinematic with no gravity keeps the model still in front of the
            // camera.
            var rigidbody = carModel.GetComponent<Rigidbody>();
            if (rigidbody != null)
            {
                rigidbody.isKinematic = true;
                rigidbody.useGravity = false;
            }

            UITools.setTransParent(carModel.transform, go.transform, true);
            UITools.SetTransformPosition(carModel, cardData.GetPos());
            UITools.SetTransformRotation(carModel, cardData.GetRot());
            UITools.SetTransformScale(carModel, new Vector3(1f, 1f, 1f));
            UITools.SetLayer(carModel, 11);

            _OffsetY += 100;

            data = new UIRenderItem();
            data.trans = go.transform;
            data.cam = renderCamera;
            data.tex = render;
            data.carTrans = carModel.transform;
            data.carId = id;
            _carDic.Add(id, data);
        }
        if (data != null)
        {
            if (uitexture != null)
            {
                uitexture.mainTexture = data.tex;
            }
            // Runs for cached items as well, and nothing in this method makes the holder active
            // again.
            StartCoroutine(Hide(data));
        }
    }

    IEnumerator Hide(UIRenderItem script)
    {
        yield return new WaitForSeconds(3);
        UITools.setActive(script.trans, false);
    }
}

/// <summary>
/// References to one car's render setup: holder, car model, camera and texture.
/// </summary>
public class UIRenderItem
{
    public Transform trans;
    public Transform carTrans;
    public Camera cam;
    public RenderTexture tex;
    public int carId;
}
