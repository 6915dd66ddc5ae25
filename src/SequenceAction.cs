using UnityEngine;

namespace Sequence
{
	/// <summary>
	/// One step of a SequenceManager; the base does nothing, so it serves as the idle step.
	/// </summary>
	public class SequenceAction
	{
		protected SequenceManager seqManager;

		// Run's input gate, and the timer DelayTime counts up.
		protected bool bCheckDown;
		protected float fDelay;

		public SequenceAction(SequenceManager pManager)
		{
			seqManager = pManager;
		}

		public virtual void Start(SequenceAction prev_action)
		{
		}

		public virtual bool Exit(SequenceAction next_action)
		{
			return true;
		}

		public virtual void Run()
		{
		}

		protected float DelayTime()
		{
			fDelay += Time.deltaTime;
			return fDelay;
		}

		/// <summary>
		/// Moves the manager to the action whose ID follows the current one.
		/// </summary>
		protected void NextAction()
		{
			seqManager.ChangeAction(seqManager.GetCurrentActionID() + 1);
		}
	}
}
