/// <summary>
/// Called by SceneMsg.Close with true for OK/Yes and false for Cancel/Close.
/// </summary>
public delegate void DialogCallback(bool bOk);
