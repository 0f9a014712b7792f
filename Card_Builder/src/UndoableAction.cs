/*
 * Base for undo entries: Undo reverts a change and Redo reapplies it.
 */
namespace Card_Builder {
	public abstract class UndoableAction {
		public abstract void Undo();
		public abstract void Redo();
	}
}
