/*
 * Keeps at most 128 undoable actions in a linked list with the newest last, and undone ones on a
 * redo stack; Undo and Redo move one action between them and raise StackChanged. A counter blocks
 * AddAction while an action is applied, so changes made by Undo or Redo are not recorded.
 */
using System;
using System.Collections.Generic;

namespace Card_Builder {
	public class UndoStack {
		private const int MaxUndoSteps = 128;   // to limit memory load and keep performance very snappy
		private LinkedList<UndoableAction> undoStack;
		private Stack<UndoableAction> redoStack;
		private int applyingActionStack;

		public bool HasUndoStack {
			get {
				return undoStack.Count > 0;
			}
		}
		public bool HasRedoStack {
			get {
				return redoStack.Count > 0;
			}
		}
		public event EventHandler StackChanged;

		public UndoStack() {
			undoStack = new LinkedList<UndoableAction>();
			redoStack = new Stack<UndoableAction>();
			applyingActionStack = 0;
		}

		public void AddAction(UndoableAction Action) {
			if(applyingActionStack > 0) {
				// don't add undo actions while applying undo actions
				return;
			}
			if(Action == null) {
				return;
			}
			// add an action, store the last max of them
			undoStack.AddLast(Action);
			// A new action makes every undone action unreachable.
			redoStack.Clear();
			// A linked list lets the oldest entry drop from the front, e.g. the 129th add removes
			// the first.
			while(undoStack.Count > MaxUndoSteps) {
				undoStack.RemoveFirst();
			}
			if(StackChanged != null) {
				StackChanged(this, EventArgs.Empty);
			}
		}
		public void Undo() {
			// empty undo, do nothing
			if(undoStack.Count == 0) {
				return;
			}
			StartAction();
			UndoableAction action = undoStack.Last.Value;
			undoStack.RemoveLast();
			action.Undo();
			redoStack.Push(action);
			if(StackChanged != null) {
				StackChanged(this, EventArgs.Empty);
			}
			EndAction();
		}
		public void Redo() {
			// empty redo, do nothing
			if(redoStack.Count == 0) {
				return;
			}
			StartAction();
			UndoableAction action = redoStack.Pop();
			action.Redo();
			// No trim is needed, since undo and redo together never hold more than 128 actions.
			undoStack.AddLast(action);
			if(StackChanged != null) {
				StackChanged(this, EventArgs.Empty);
			}
			EndAction();
		}

		public void StartAction() {
			applyingActionStack++;
		}
		public void EndAction() {
			// Clamped at zero so an unmatched EndAction cannot make the counter negative.
			applyingActionStack = Math.Max(applyingActionStack - 1, 0);
		}

		public void Clear() {
			undoStack.Clear();
			redoStack.Clear();
			applyingActionStack = 0;
			if(StackChanged != null) {
				StackChanged(this, EventArgs.Empty);
			}
		}
	}
}
