// Replacement for the Fungus narrative library: flowcharts, blocks, commands and variables
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Fungus
{
	public enum ExecutionState { Idle, Executing }
	public enum CompareOperator { Equals, NotEquals, LessThan, GreaterThan, LessThanOrEquals, GreaterThanOrEquals }

	[AttributeUsage(AttributeTargets.Class)]
	public class CommandInfoAttribute : Attribute
	{
		public CommandInfoAttribute(string category, string commandName, string helpText, int priority = 0) {}
	}

	// Blocks, commands and variables are components on the flowchart's GameObject.
	public class Flowchart : MonoBehaviour
	{
		public Block SelectedBlock;

		public List<Variable> Variables { get { return new List<Variable>(GetComponents<Variable>()); } }

		/// <summary>
		/// The position argument is ignored in this stub, while Fungus uses it to place the new
		/// block in the flowchart window.
		/// </summary>
		public Block CreateBlock(Vector2 position)
		{
			return gameObject.AddComponent<Block>();
		}

		/// <summary>
		/// Empty in this stub; in Fungus it empties the flowchart's list of selected commands.
		/// </summary>
		public void ClearSelectedCommands() {}

		public Block FindBlock(string blockName)
		{
			foreach (Block b in GetComponents<Block>())
				if (b.BlockName == blockName) return b;
			return null;
		}

		public void ExecuteBlock(string blockName, int commandIndex = 0)
		{
			Block b = FindBlock(blockName);
			if (b == null) Debug.LogError("Block " + blockName + " not found in " + name);
			else ExecuteBlock(b, commandIndex);
		}

		/// <summary>
		/// Unlike Fungus, which warns and refuses a block that is already executing and runs
		/// commands as a coroutine, this stub restarts the block and enters its first command
		/// within this call.
		/// </summary>
		public void ExecuteBlock(Block block, int commandIndex = 0)
		{
			SelectedBlock = block;
			block.Execute(commandIndex);
		}

		public bool HasExecutingBlocks()
		{
			foreach (Block b in GetComponents<Block>())
				if (b.State == ExecutionState.Executing) return true;
			return false;
		}

		public void StopAllBlocks()
		{
			foreach (Block b in GetComponents<Block>()) b.Stop();
		}

		public Variable GetVariable(string key)
		{
			foreach (Variable v in GetComponents<Variable>())
				if (v.Key == key) return v;
			return null;
		}

		// Setting a variable that does not exist yet adds it, which is how the host declares them.
		T Var<T>(string key) where T : Variable
		{
			T v = GetVariable(key) as T;
			if (v == null)
			{
				v = gameObject.AddComponent<T>();
				v.Key = key;
			}
			return v;
		}

		public void SetFloatVariable(string key, float value) { Var<FloatVariable>(key).Value = value; }
		public void SetIntegerVariable(string key, int value) { Var<IntegerVariable>(key).Value = value; }
		public void SetStringVariable(string key, string value) { Var<StringVariable>(key).Value = value; }

		public string SubstituteVariables(string text)
		{
			foreach (Variable v in GetComponents<Variable>())
				text = text.Replace("{$" + v.Key + "}", v.ToString());
			return text;
		}
	}

	public class Block : MonoBehaviour
	{
		public string BlockName = "New Block";
		public List<Command> CommandList = new List<Command>();
		public ExecutionState State;
		public Command ActiveCommand;

		public Flowchart GetFlowchart() { return GetComponent<Flowchart>(); }

		// Host helper: adds a command component to the flowchart's GameObject at the end of this block.
		public T Add<T>() where T : Command
		{
			T c = gameObject.AddComponent<T>();
			c.ParentBlock = this;
			c.CommandIndex = CommandList.Count;
			CommandList.Add(c);
			return c;
		}

		public void Execute(int commandIndex)
		{
			State = ExecutionState.Executing;
			Jump(commandIndex);
		}

		public void Stop()
		{
			State = ExecutionState.Idle;
			ActiveCommand = null;
		}

		internal void Jump(int i)
		{
			if (i >= CommandList.Count)
			{
				Stop();
				return;
			}
			Command c = CommandList[i];
			ActiveCommand = c;
			c.ParentBlock = this;
			c.CommandIndex = i;
			c.Enter();
		}
	}

	public class Command : MonoBehaviour
	{
		public static event Action<string, int, Type> OnCommandEvent;

		public Block ParentBlock;
		public int CommandIndex;

		public virtual void OnEnter() { Continue(); }
		public virtual string GetSummary() { return ""; }
		public virtual Color GetButtonColor() { return Color.white; }

		public Flowchart GetFlowchart() { return GetComponent<Flowchart>(); }

		// Moves to the next command; ignored once this command is no longer the block's active one.
		public void Continue()
		{
			if (ParentBlock != null && ParentBlock.ActiveCommand == this) ParentBlock.Jump(CommandIndex + 1);
		}

		internal void Enter()
		{
			if (OnCommandEvent != null) OnCommandEvent(ParentBlock.BlockName, CommandIndex, GetType());
			OnEnter();
		}
	}

	// Event handler "Game Started": runs its block when the scene starts.
	public class GameStarted : MonoBehaviour
	{
		public Block block;
		/// <summary>
		/// Runs the block in this Start call, while Fungus's Game Started handler first waits a
		/// number of frames (one by default).
		/// </summary>
		void Start() { block.GetFlowchart().ExecuteBlock(block); }
	}

	public abstract class Variable : MonoBehaviour
	{
		public string Key;
		public abstract void SetFromString(string s);
	}

	public abstract class VariableBase<T> : Variable
	{
		public T Value;
		public override void SetFromString(string s) { Value = (T)Convert.ChangeType(s, typeof(T), CultureInfo.InvariantCulture); }
		public override string ToString() { return Convert.ToString(Value, CultureInfo.InvariantCulture); }
	}

	public class IntegerVariable : VariableBase<int> {}
	public class FloatVariable : VariableBase<float> {}
	public class StringVariable : VariableBase<string> {}

	public class FungusState : MonoBehaviour
	{
		Flowchart selected;
		public Flowchart SelectedFlowchart
		{
			get
			{
				if (selected == null) selected = FindObjectOfType<Flowchart>();
				return selected;
			}
		}
	}
}
