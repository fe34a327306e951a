/*
 * Paces work for the DynamicCreateSceneManager singleton from Unity's frame loop. Each LateUpdate
 * checks three timers: a scene-change check every 0.5 seconds, part creation every interval
 * seconds while enabled, and prefab loading every 0.2 seconds while enabled. Each task that is due
 * starts a coroutine that waits for a fixed step before calling the manager. FixedUpdate drives
 * part motion on every physics step.
 */
using UnityEngine;

public class CheckScenePartCreate : MonoBehaviour
{
	private float interval;
	private bool isBeginCreate;
	private bool isLoad;
	private float checkDynSceneChangeTime;
	private float lastCheckCreateTime;
	private float lastCheckLoadTime;

	private void LateUpdate()
	{
		// 更新检查动态区是否有变化
		var nowtime = Time.time;
		if (nowtime >= this.checkDynSceneChangeTime)
		{
			this.checkDynSceneChangeTime = nowtime + 0.5f;
			StartCoroutine(this.timeSlicing(1));
		}

		// 开始creat部件
		if (this.isBeginCreate)
		{
			if (this.lastCheckCreateTime == 0 || nowtime >= this.lastCheckCreateTime)
			{
				// If interval is 0 or was never set, creation is queued on every frame.
				this.lastCheckCreateTime = nowtime + this.interval;
				StartCoroutine(this.timeSlicing(2));
			}
		}

		// 开始加载部件
		if (this.isLoad && nowtime >= this.lastCheckLoadTime)
		{
			this.lastCheckLoadTime = nowtime + 0.2f;
			StartCoroutine(this.timeSlicing(3));
		}
	}

	System.Collections.IEnumerator timeSlicing(int type)
	{
		// Deferring the call moves the manager work out of LateUpdate to just after the next
		// physics step.
		yield return new WaitForFixedUpdate();
		if (type == 1)
		{
			NTFrame.SingletonMono<DynamicCreateSceneManager>.GetInstance().checkSceneChange();
		}
		else if (type == 2)
		{
			NTFrame.SingletonMono<DynamicCreateSceneManager>.GetInstance().dynPartModuleDeal(false);
		}
		else if (type == 3)
		{
			NTFrame.SingletonMono<DynamicCreateSceneManager>.GetInstance().loadPrefab();
		}
	}

	private void FixedUpdate()
	{
		// 执行部件运动,直接在FixedUpdate做,让动画运动更流畅
		NTFrame.SingletonMono<DynamicCreateSceneManager>.GetInstance().executeDynSport();
	}

	public void SetInterval(int interval)
	{
		// Converts milliseconds to seconds; for example, 250 becomes 0.25.
		this.interval = interval / 1000.0f;
	}

	public void SetIsBeginCreate(bool isBeginCreate)
	{
		this.isBeginCreate = isBeginCreate;
	}

	public void SetIsLoad(bool isLoad)
	{
		this.isLoad = isLoad;
		// The first load runs no sooner than 0.06 seconds after enabling, then every 0.2 seconds.
		this.lastCheckLoadTime = Time.time + 0.06f;
	}
}
