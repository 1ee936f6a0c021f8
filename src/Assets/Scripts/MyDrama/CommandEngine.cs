/*
 * Steps through the parsed commands as frames come. Each Update first lets SceneStateManager apply
 * a requested state, then does nothing while that manager is busy, a tap is awaited, a menu is
 * open or a timed wait runs. Otherwise it runs commands in order until one of those holds again,
 * an apply is requested or an unpaid purchase blocks. Waits, expressions, if and choice blocks and
 * clear are handled here; other commands run their own Execute.
 */
using System.Collections.Generic;
using CodingSeb.ExpressionEvaluator;
using UnityEngine;
using MyDrama.V1;

namespace MyDrama
{
	public class CommandEngine
	{
		private List<Command> m_commands;
		private int m_next;
		private float m_waitTime;
		private bool m_waitForInput;
		private List<ChoiceCommand> m_choices;
		private PurchaseCommand m_purchase;
		private ExpressionEvaluator m_evaluator = new ExpressionEvaluator();

		public CommandEngine(List<Command> commands)
		{
			m_commands = commands;
			// A variable with no value reads as 0, so if(unset) is false.
			m_evaluator.EvaluateVariable += (sender, e) => e.Value = 0;
		}

		public void Update()
		{
			if (SceneStateManager.IsApplyRequested())
			{
				SceneStateManager.ApplyState(this);
			}
			if (SceneStateManager.Busy() || m_waitForInput || m_choices != null)
			{
				return;
			}
			// The countdown carries no leftover: wait(1) at 0.4 per frame goes 0.6, 0.2, then -0.2
			// lets commands run.
			if (m_waitTime > 0)
			{
				m_waitTime -= Time.deltaTime;
				if (m_waitTime > 0)
				{
					return;
				}
			}
			// Halting on a requested apply lets the next Update show that state before later
			// commands change it.
			while (m_next < m_commands.Count && !SceneStateManager.IsApplyRequested())
			{
				Command command = m_commands[m_next];
				// A blocked purchase keeps m_next in place and stays in m_purchase, so it is
				// retried every frame.
				m_purchase = command as PurchaseCommand;
				if (m_purchase != null && !Billing.IsPurchased(m_purchase.key))
				{
					return;
				}
				m_purchase = null;
				// m_next moves on before Run, so a jump made inside Run replaces it.
				m_next++;
				Run(command);
				if (m_waitTime > 0 || m_waitForInput || m_choices != null)
				{
					return;
				}
			}
		}

		private void Run(Command command)
		{
			if (command is WaitCommand)
			{
				WaitCommand wait = (WaitCommand)command;
				m_waitTime = wait.Time;
				m_waitForInput = wait.WaitForInput;
			}
			else if (command is SetExpressionCommand)
			{
				m_evaluator.Evaluate(((SetExpressionCommand)command).Expression);
			}
			else if (command is ConditionStartCommand)
			{
				ConditionStartCommand start = (ConditionStartCommand)command;
				foreach (ConditionCommand condition in start.conditions)
				{
					if (IsTrue(condition.Expression))
					{
						condition.Execute(this);
						return;
					}
				}
				// With no true condition the block is skipped: an end with Id 18 gives
				// JumpCommand(19), m_next 18, the command after the end.
				JumpCommand(start.conditionEnd.Id + 1);
			}
			else if (command is ConditionCommand)
			{
				// A condition reached by stepping means the branch above it has finished, so
				// control leaves the whole block.
				JumpCommand(((ConditionCommand)command).conditionEnd.Id + 1);
			}
			else if (command is ChoiceStartCommand)
			{
				ChoiceStartCommand start = (ChoiceStartCommand)command;
				// Keyless choices always show; a keyed one shows only while its key is true.
				List<ChoiceCommand> choices = start.choices.FindAll(c => string.IsNullOrEmpty(c.Key) || IsTrue(c.Key));
				if (choices.Count == 0)
				{
					JumpCommand(start.choiceEnd.Id + 1);
					return;
				}
				m_choices = choices;
				SingletonMonoBehaviour<GameManager>.Instance.ShowChoices(choices);
			}
			else if (command is ChoiceCommand)
			{
				JumpCommand(((ChoiceCommand)command).choiceEnd.Id + 1);
			}
			else if (command is ChoiceRestartCommand)
			{
				// choiceStart Id 19 gives m_next 18, the start itself, so the menu is built again.
				JumpCommand(((ChoiceRestartCommand)command).choiceStart.Id);
			}
			else if (command is ClearCommand)
			{
				SceneStateManager.ResetState();
				SceneStateManager.RequestApply();
			}
			else
			{
				command.Execute(this);
			}
		}

		private bool IsTrue(string expression)
		{
			object value = m_evaluator.Evaluate(expression);
			if (value is bool)
			{
				return (bool)value;
			}
			// Any other value is true only if it is numeric and non-zero; strings and null are
			// false.
			return value is System.IConvertible && !(value is string) && System.Convert.ToDouble(value) != 0;
		}

		public void JumpCommand(int id)
		{
			// Command Id n sits at index n - 1.
			m_next = id - 1;
		}

		public void Next()
		{
			m_waitForInput = false;
		}

		public bool Choose(int number)
		{
			// number counts from 1, as in the menu; a bad number or no open menu changes nothing.
			if (m_choices == null || number < 1 || number > m_choices.Count)
			{
				return false;
			}
			ChoiceCommand choice = m_choices[number - 1];
			m_choices = null;
			choice.Execute(this);
			return true;
		}

		public bool IsWaitingForInput()
		{
			return m_waitForInput;
		}

		public List<ChoiceCommand> GetChoices()
		{
			return m_choices;
		}

		public PurchaseCommand GetPurchase()
		{
			return m_purchase;
		}

		public bool IsEnd()
		{
			// A pending apply keeps the script from counting as ended, so a final clear still
			// shows.
			return m_next >= m_commands.Count && !SceneStateManager.IsApplyRequested();
		}
	}
}
