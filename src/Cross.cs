namespace Cross
{
    /// <summary>
    /// Server command heads that the panels compare replies with.
    /// </summary>
    public enum GameServerCmd
    {
        DAILYTASK_INIT = 44301
    }

    /// <summary>
    /// The task button state of Task_main.m.button.
    /// </summary>
    public enum GameTaskStatus
    {
        accept = 0,
        cancel = 1,
        getreward = 2
    }
}
