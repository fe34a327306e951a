/// <summary>
/// Driving parameters of the race cars. Distances are units and angles degrees per physics step
/// (0.02 s), times are milliseconds; sound names are clips under StringDefine.AudioPath.
/// </summary>
public class CarParam
{
    public const string FINISH = "finish";
    public const string EAT_GOLD = "eat_gold";
    public const string EXPLOSION = "explosion";
    public const string DRIFT_SOUND = "drift";
    public const string SPEED_UP = "speed_up";
    public const string ENGINE_SOUND = "engine";
    public const string PERFECT = "perfect";

    /// <summary>
    /// Obstacles; each car has its own layer after it (layer 11 is the preview camera's).
    /// </summary>
    public const int HinderLayer = 10;
    private const int CAR_LAYER_BASE = 12;

    private static CarParam m_Param = null;

    public float forwardScale = 0.3f;
    /// <summary>
    /// A drift turns 90 degrees; one is perfect within 5 degrees of it.
    /// </summary>
    public float shiftingAngle = 3f;
    public float shiftingInertia = 4f;
    public float appendScale = 0.8f;
    public float correctAngle = 3f;

    public float quickenScale = 1.5f;
    public float quicken2Scale = 1.3f;
    public float quicken3Scale = 1.8f;
    public int quickenTime = 1500;
    public int quicken2Time = 1000;
    public int quicken3Time = 2000;
    public float slowScale = 0.7f;
    public float slow2Scale = 0.5f;
    public int slowTime = 1500;
    public int slow2Time = 1500;

    public int energy_num = 10;
    public int energy_big_num = 20;
    public int energy_max;

    public float guideMeter = 50f;
    public string guideContent = "txt_yindao_daolubiankuan";

#if UNITY_ANDROID
    public RunPlatform curRunPlatform = RunPlatform.Android;
#else
    public RunPlatform curRunPlatform = RunPlatform.PC;
#endif
    public CommonEnum.OperationType moveType;
    /// <summary>
    /// Sideways units per pixel of swipe.
    /// </summary>
    public float rightScale;

    private CarParam()
    {
        // Same key and default as the energy bar (UIEnergyTip).
        energy_max = ConstValueDataManager.GetInstance().GetIntValueEx("energy_max", 100);
        refreshRightScale();
    }

    public static CarParam get()
    {
        if (m_Param == null)
        {
            m_Param = new CarParam();
        }
        return m_Param;
    }

    /// <summary>
    /// Reads the player's control settings; the stored factor is ten times the scale
    /// (PlayerPrefsManager.onGetOperationData).
    /// </summary>
    public void refreshRightScale()
    {
        OperationData data = PlayerPrefsManager.GetInstance().onGetOperationData();
        moveType = data._type == 1 ? CommonEnum.OperationType.HuaDong : CommonEnum.OperationType.Click;
        rightScale = data.GetFloat() / 10f;
    }

    public int getCarLayerByOrderId(int orderId)
    {
        return CAR_LAYER_BASE + orderId - 1;
    }
}
