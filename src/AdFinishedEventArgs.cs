using System;

/// <summary>
/// Custom EventArgs for a finished AD.  
/// 
/// It provides notification on whether the AD was clicked
/// or if the AD was fully viewed to the end.  
/// 
/// It also provides the TimeWatched which may be less than 
/// just the AD, if the player quits out of a Video AD.  
/// </summary>
public class AdFinishedEventArgs : System.EventArgs
{
    /// <summary>
    /// Both flags default to false, so unset fields read as neither clicked nor completed.
    /// </summary>
    public bool WasCallToActionClicked
    {
        get;
        set;
    }

    public bool IsCompletedView
    {
        get;
        set;
    }

    public double TimeWatched
    {
        get;
        set;
    }
}
