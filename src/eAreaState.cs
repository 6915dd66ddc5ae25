/// <summary>
/// The next area's state as SceneStage reads it: the same values as Constants.Stage.
/// </summary>
public enum eAreaState
{
	eAS_Lock = (int)Constants.Stage.Lock,
	eAS_OpenReady = (int)Constants.Stage.Unlock,
}
