/*
 * Runs the startup data loading one manager at a time while showing a percentage, then calls the
 * callback passed as the first OnShow parameter. LoadManager is a coroutine that initializes each
 * manager, counts the step with UpdateLoadNum and waits briefly so the label can redraw. After the
 * last step, reading the player archive, it invokes the callback and closes the panel.
 */
using System.Collections;
using UnityEngine;

public class UILoading : UIPanelBase
{
	private UILabel _ValueLab;
	private CommonDelegate.VoidDelegate _Func;
	private int mLoadedNum = 0;
	private int mAllNum = 0;
	private void Awake()
	{
		_ValueLab = UITools.GetChildComponent<UILabel>(gameObject, "Anchor/center/lab");
	}


	public override void OnShow(params object[] paramsList)
	{
		if (paramsList == null || paramsList.Length == 0)
		{
			CloseWithAni();
			return;
		}

		// Eight equals the number of UpdateLoadNum calls in LoadManager; if steps are added or
		// removed, this must change or the display never takes the 100% branch.
		mAllNum = 8;
		mLoadedNum = 0;
		// Must be a CommonDelegate.VoidDelegate, otherwise this cast throws.
		_Func = (CommonDelegate.VoidDelegate)paramsList[0];
		SetSlider(0);

		StartCoroutine(LoadManager());
	}

	public override void OnClose()
	{
	}

	private void SetSlider(float v)
	{
		UITools.SetLabText(_ValueLab, string.Format("loading... {0}%", v * 100));
	}

	private IEnumerator LoadManager()
	{
		MatchingManager.GetInstance().InitDatas();
		UpdateLoadNum();
		// Each short wait yields a frame so the percentage label updates between steps.
		yield return new WaitForSeconds(0.02f);

		DuanWeiManager.GetInstance().InitDatas();
		UpdateLoadNum();
		yield return new WaitForSeconds(0.02f);

		ShopManager.GetInstance().InitDatas();
		CarManager.GetInstance().InitDatas();
		UpdateLoadNum();
		yield return new WaitForSeconds(0.02f);

		MapManager.GetInstance().InitDatas();
		UpdateLoadNum();
		yield return new WaitForSeconds(0.02f);

		BuffManager.GetInstance().InitDatas();
		UpdateLoadNum();
		yield return new WaitForSeconds(0.02f);

		StringManager.GetInstance().InitDatas();
		UpdateLoadNum();
		yield return new WaitForSeconds(0.02f);

		ConstValueDataManager.GetInstance().InitDatas();
		UpdateLoadNum();
		yield return new WaitForSeconds(0.02f);

		PlayerManager.GetInstance().readArchive();
		UpdateLoadNum();
		yield return new WaitForSeconds(0.01f);

		// Reached only after every step, including the archive read, and before the panel closes.
		if (_Func != null)
		{
			_Func();
		}
		CloseWithAni();
	}

	private void UpdateLoadNum(int num = 1)
	{
		mLoadedNum += num;
		// The exact final step shows 1, which is 100%, instead of a computed fraction.
		if (mLoadedNum == mAllNum)
		{
			SetSlider(1);
			return;
		}
		float value = (float)mLoadedNum / mAllNum;
		// Rounds the fraction to two decimals through a string round trip; for example, 2 of 8
		// gives 0.25, shown as 25%.
		float.TryParse(value.ToString("f2"), out value);
		SetSlider(value);
	}
}
