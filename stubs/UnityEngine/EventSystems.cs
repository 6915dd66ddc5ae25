// Stand-in for the Unity engine: UnityEngine.EventSystems, the base of the UI components.
namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
	}
}
