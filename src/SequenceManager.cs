using System.Collections.Generic;

namespace Sequence
{
	/// <summary>
	/// Runs one SequenceAction at a time, chosen by ID; -1 while none has been chosen.
	/// </summary>
	public class SequenceManager
	{
		Dictionary<int, SequenceAction> dicAction = new Dictionary<int, SequenceAction>();
		SequenceAction pCurAction = null;
		int iCurActionID = -1;

		public SequenceManager()
		{
		}

		public void AddAction(int iID, SequenceAction pAction)
		{
			dicAction[iID] = pAction;
		}

		/// <summary>
		/// An ID with no action is ignored. The current action's Exit may refuse the change; the new
		/// action is current before its Start runs, so Start may change again.
		/// </summary>
		public void ChangeAction(int iID)
		{
			SequenceAction pNextAction;
			if (dicAction.TryGetValue(iID, out pNextAction) == false)
			{
				_Debug.LogWarning("SequenceManager ChangeAction : no action " + iID.ToString());
				return;
			}

			SequenceAction pPrevAction = pCurAction;
			if (pPrevAction != null && pPrevAction.Exit(pNextAction) == false)
				return;

			pCurAction = pNextAction;
			iCurActionID = iID;

			pNextAction.Start(pPrevAction);
		}

		public void Run()
		{
			if (pCurAction != null)
				pCurAction.Run();
		}

		public int GetCurrentActionID()
		{
			return iCurActionID;
		}
	}
}
