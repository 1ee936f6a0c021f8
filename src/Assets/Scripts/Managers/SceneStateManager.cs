/*
 * Holds the scene's current and last-applied state in static fields, plus a list of registered
 * modules sorted by GetOrder that turn state into effects on a CommandEngine. A State has a
 * "permanent" and an "immediate" StateHolder, and each holder keeps one lazily created instance
 * per StatePrototype type. Commands write into GetState() and call RequestApply. ApplyState then
 * passes each module the state and the applied state, and the parameterless overload clears the
 * immediate holder afterwards. Init, which Start calls, must run first, because ApplyState does
 * nothing while the applied state is null.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

namespace MyDrama
{
	public class SceneStateManager : SingletonMonoBehaviour<SceneStateManager>
	{
		public class State
		{
			/// <summary>
			/// Permanent values persist across applies, while the immediate holder is replaced by
			/// ClearImmediate after each parameterless ApplyState.
			/// </summary>
			public StateHolder permanent;
			public StateHolder immediate;

			public State()
			{
				permanent = new StateHolder("permanent");
				// ClearImmediate swaps in a new empty holder, so any prototype obtained earlier
				// from the old one no longer belongs to this state.
				ClearImmediate();
			}

			public T Permanent<T>() where T : StatePrototype, new()
			{
				return permanent.Get<T>();
			}

			public T Immediate<T>() where T : StatePrototype, new()
			{
				return immediate.Get<T>();
			}

			public string ToJson()
			{
				// Produces {"permanent":{...},"immediate":{...}}, where each inner object is keyed
				// by the prototype's GetName().
				return "{\"" + permanent.name + "\":" + permanent.ToJson() + ",\"" + immediate.name + "\":" + immediate.ToJson() + "}";
			}

			public void FromJson(string json)
			{
				// Only modules know which prototype types exist, so each registered module reads
				// its own prototypes from the text into this state.
				foreach (var module in m_modules)
				{
					module.StateFromJSON(json, this);
				}
			}

			public void ClearImmediate()
			{
				immediate = new StateHolder("immediate");
			}
		}

		public class StateHolder
		{
			public StateHolder(string name)
			{
				this.name = name;
				m_data = new Dictionary<System.Type, StatePrototype>();
			}

			public string name { get; private set; }

			private Dictionary<System.Type, StatePrototype> m_data;

			/// <summary>
			/// Creates the instance on first request and returns the same object afterwards, so
			/// callers change state by mutating what Get returns.
			/// </summary>
			public T Get<T>() where T : StatePrototype, new()
			{
				if (!m_data.ContainsKey(typeof(T)))
				{
					m_data.Add(typeof(T), new T());
				}
				return (T)m_data[typeof(T)];
			}

			public string ToJson()
			{
				string json = "{";
				foreach (var item in m_data)
				{
					string name = item.Value.GetName();
					json += "\"" + name + "\":" + JsonHelper.ToJson(item.Value) + ",";
				}
				// Trims the trailing comma, so an empty holder yields "{}".
				return json.TrimEnd(',') + "}";
			}

			/// <summary>
			/// Looks up this holder's name, then the prototype's GetName(), and returns without
			/// changes if either key is absent. On success the entry is replaced by a newly
			/// deserialized instance, detaching references previously returned by Get.
			/// </summary>
			public void FromJson<T>(string text) where T : StatePrototype, new()
			{
				JsonData jsonObj = JsonHelper.FromJson(text);
				if (!jsonObj.Keys.Contains(name))
				{
					return;
				}
				jsonObj = jsonObj[name];

				T state = new T();
				if (!jsonObj.Keys.Contains(state.GetName()))
				{
					return;
				}
				if (!m_data.ContainsKey(typeof(T)))
				{
					m_data.Add(typeof(T), state);
				}
				string json = jsonObj[state.GetName()].ToJson();

				m_data[typeof(T)] = JsonHelper.FromJson<T>(json);
			}
		}
		/// <summary>
		/// A module with a lower GetOrder is applied earlier, and a module whose IsReady is false
		/// makes Busy report true.
		/// </summary>
		public interface Module
		{
			void Init();
			bool IsReady();
			int GetOrder();
			void ApplyState(CommandEngine engine, State state, State applied);
			void StateFromJSON(string json, State state);
		}
		public interface StatePrototype
		{
			string GetName();
		}

		/// <summary>
		/// Shared by every SceneStateManager and kept sorted ascending by GetOrder, e.g. orders 5
		/// and 1 run as 1 then 5.
		/// </summary>
		internal static List<Module> m_modules;
		private static State m_currentState;
		private static State m_appliedState;
		private static bool m_requestedApply;

		/// <summary>
		/// A module that is already registered is ignored. A new one is initialised immediately and
		/// initialised again on every later Init.
		/// </summary>
		public static void RegisterModule(Module module)
		{
			if (m_modules == null)
			{
				m_modules = new List<Module>();
			}
			if (!m_modules.Contains(module))
			{
				m_modules.Add(module);
				module.Init();
				m_modules.Sort((a, b) =>
				{
					return a.GetOrder() - b.GetOrder();
				});
			}
		}

		public static void UnregisterModule(Module module)
		{
			if (m_modules != null)
			{
				m_modules.Remove(module);
			}
		}

		void Start()
		{
			Init();
		}

		/// <summary>
		/// Replaces the applied state with an empty State, starts a fresh current state and
		/// re-initialises every registered module.
		/// </summary>
		public static void Init()
		{
			m_appliedState = new State();
			ResetState();
			if (m_modules != null)
			{
				foreach (var module in m_modules)
				{
					module.Init();
				}
			}
		}

		public static void ResetState()
		{
			m_currentState = new State();
		}

		public static State GetState()
		{
			return m_currentState;
		}

		public static State GetAppliedState()
		{
			return m_appliedState;
		}

		/// <summary>
		/// Reports true while any module is not ready, and false when no modules are registered.
		/// </summary>
		public static bool Busy()
		{
			if (m_modules != null)
			{
				foreach (var module in m_modules)
				{
					if (!module.IsReady())
					{
						return true;
					}
				}
			}
			return false;
		}

		public static void RequestApply()
		{
			m_requestedApply = true;
		}

		public static bool IsApplyRequested()
		{
			return m_requestedApply;
		}

		public static void ApplyState(CommandEngine engine)
		{
			ApplyState(engine, m_currentState);
			// Clearing after the apply means immediate values reach the modules exactly once.
			m_currentState.ClearImmediate();
		}
		public static void ApplyState(CommandEngine engine, State state)
		{
			// On an early return the request flag stays set.
			if (engine == null || state == null || m_appliedState == null)
			{
				return;
			}
			if (m_modules != null)
			{
				foreach (var module in m_modules)
				{
					module.ApplyState(engine, state, m_appliedState);
				}
			}
			m_requestedApply = false;
		}

		/// <summary>
		/// Applying an empty State first lets modules return to defaults before the current state
		/// is applied again; the immediate holder is not cleared here.
		/// </summary>
		public static void ReapplyState(CommandEngine engine)
		{
			ApplyState(engine, new State());
			ApplyState(engine, m_currentState);
		}
	}
}
