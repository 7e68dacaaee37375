namespace WindowsShell.Nspace  
{
    #region Nspace control delegate method
    /// <summary>
    /// This delegate is raised when you choose open or save on the shell window
    /// </summary>
    public delegate void OnDefaultAction(Interop.ShellActionType t);

    #endregion

    #region eSW
    /// <summary>
    /// Used for ShowWindow enumeration
    /// </summary>
    public enum eSW : int
    {
        /// <summary>
        /// Values match the Win32 ShowWindow nCmdShow codes, so they can be cast to int and passed
        /// straight through; aliases share numbers on purpose.
        /// </summary>
        hide = 0, 
        shownormal = 1,
        normal = 1, 
        showminimized = 2,
        showmaximized = 3,
        maximize = 3, 
        shownoactivate = 4,
        show = 5,
        minimize = 6,
        showminnoactive = 7,
        showna = 8,
        restore = 9,
        showdefault = 10,
        forceminimize = 11
    }
    #endregion
}
