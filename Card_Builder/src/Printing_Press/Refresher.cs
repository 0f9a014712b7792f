using System;
using System.Collections.Generic;

namespace Card_Builder.Printing_Press
{
	/// <summary>
	/// A node in a tree of refresh steps. Refreshing a node runs its handlers, then its dependents
	/// in the order they were added, then the resolutions queued on it. Used as a control's event
	/// handler it refreshes itself and what depends on it; such events raised while the tree is
	/// already refreshing are left to the running refresh.
	/// </summary>
	public class Refresher
	{
		public event EventHandler OnRefresh;

		private readonly Refresher root;
		private bool refreshing;
		private readonly List<Refresher> dependents = new List<Refresher>();
		private readonly List<Action> resolutions = new List<Action>();

		public Refresher() { root = this; }

		private Refresher(Refresher Root, EventHandler Handler)
		{
			root = Root;
			OnRefresh += Handler;
		}

		public Refresher AddDependent(EventHandler Handler)
		{
			var dependent = new Refresher(root, Handler);
			dependents.Add(dependent);
			return dependent;
		}

		/// <summary>
		/// Runs once, after the next refresh of this node.
		/// </summary>
		public void AddResolution(Action Resolution)
		{
			resolutions.Add(Resolution);
		}

		public void Refresh(object sender, EventArgs e)
		{
			bool outer = !root.refreshing;
			root.refreshing = true;
			try {
				if (OnRefresh != null)
					OnRefresh(sender, e);
				foreach (var dependent in dependents)
					dependent.Refresh(sender, e);
			} finally {
				if (outer)
					root.refreshing = false;
			}
			var pending = resolutions.ToArray();
			resolutions.Clear();
			foreach (var resolution in pending)
				resolution();
		}

		private void OnControlEvent(object sender, EventArgs e)
		{
			if (!root.refreshing)
				Refresh(sender, e);
		}

		public static implicit operator EventHandler(Refresher r)
		{
			return r.OnControlEvent;
		}
	}
}
