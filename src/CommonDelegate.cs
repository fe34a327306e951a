namespace CommonDelegate
{
    public delegate void VoidDelegate();

    public delegate void IntDelegate(int value);

    /// <summary>
    /// Timer callback: seconds left and the timer's owner name.
    /// </summary>
    public delegate void IntAndStringDelegate(int value, string owner);

    public delegate void GMToolsInputDataDelegate(GMToolsInputData data);

    public delegate void GMToolsSaveDataDicDelegate(GMToolsSaveDataDic data);
}

public delegate void GameChangeHandler(object sender, GameEventArgs e);
