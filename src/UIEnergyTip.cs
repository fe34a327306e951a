/*
 * Shows an energy value against a configured maximum. OnShow expects the value and a callback,
 * then shows either the full state with its effect or the partial state with a fill bar.
 */
using UnityEngine;

public class UIEnergyTip : UIPanelBase {

	UITexture _slider;
	void Awake()
	{
		_slider = UITools.GetChildComponent<UITexture>(gameObject, "Anchor/nofull/slider_tex", false);

		// The maximum comes from config key energy_max, with 100 passed as the fallback value.
		_maxValue = ConstValueDataManager.GetInstance().GetIntValueEx("energy_max", 100);

        _nofullTrans = UITools.GetChildComponent<Transform>(gameObject, "Anchor/nofull", false);
        _fullTrans = UITools.GetChildComponent<Transform>(gameObject, "Anchor/full", false);

		if (_fullTrans != null)
		{
			_fullEffectObject = Instantiate(Resources.Load(StringDefine.GetEffectPrefabPath("effect_ui_energyline_full"))) as GameObject;
			if (_fullEffectObject != null)
			{
				// The effect is parented under the full node, so it only shows while the full
				// state is active.
				_fullEffectObject.transform.SetParent(_fullTrans);//effect_ui_energyline_full
                UITools.setActive(_fullEffectObject, false);

                UITools.setUILayer(_fullEffectObject);

				UITools.SetTransformPosition(_fullEffectObject, Vector3.zero);
				UITools.SetTransformRotation(_fullEffectObject, Vector3.zero);
				UITools.SetTransformScale( _fullEffectObject, Vector3.one);
				UITools.setActive(_fullEffectObject, true);
			}
		}
	}

	public override void OnShow(params object[] paramsList)
    {
		Shaderutility.ChangeQueue(_fullEffectObject.gameObject, 3015);
		// 需要从别的地方传过来
		if (paramsList == null || paramsList.Length < 2)
        {
            CloseWithAni();
            return;
        }
        _value = (int)paramsList[0];
        _Func = (CommonDelegate.VoidDelegate)paramsList[1];

        // Example: a value of 75 with a maximum of 100 gives 0.75 and the partial bar; 100 or more
        // gives the full state.
        float per = (float)_value / _maxValue;

		if (per >= 1)
		{
			UITools.setActive(_fullTrans, true);
			UITools.setActive(_nofullTrans, false);
		}
		else
		{
			UITools.setActive(_fullTrans, false);
			UITools.setActive(_nofullTrans, true);
			UITools.SetSlider(_slider, per);
		}
	}

	Transform _fullTrans;
	Transform _nofullTrans;
	GameObject _fullEffectObject;

	int _value = 0;
	int _maxValue = 0;
	CommonDelegate.VoidDelegate _Func;

    public override void OnClose()
    {

    }
}
