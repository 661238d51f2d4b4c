/// <summary>
/// Serializable set of four commands, one for each IAnimationDelegate method.
/// </summary>
[System.Serializable]public enum Action{Enable, Disable, Pause, Delete }
