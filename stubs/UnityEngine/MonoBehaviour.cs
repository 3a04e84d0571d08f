// Stand-in for the Unity engine: behaviours, coroutines and the frame loop that drives them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class WaitForSeconds {
		internal readonly float itsSeconds;

		public WaitForSeconds(float theSeconds) {
			itsSeconds = theSeconds;
		}
	}

	public class MonoBehaviour : Behaviour {
		internal class Routine {
			public IEnumerator itsSteps;
			public float itsWakeTime;
			public int itsFrame;
		}

		internal readonly List<Routine> itsRoutines = new List<Routine>();
		internal bool isAwake;
		internal bool isStarted;
		MethodInfo itsUpdate;

		public static void print(object theMessage) {
			Console.WriteLine(theMessage);
		}

		/// <summary>
		/// Returns nothing and takes only a method name, unlike Unity's StartCoroutine, which
		/// returns a Coroutine and also accepts an IEnumerator.
		/// </summary>
		public void StartCoroutine(string theName) {
			StartCoroutine(theName, new object[0]);
		}

		public void StartCoroutine(string theName, object theValue) {
			StartCoroutine(theName, new[] { theValue });
		}

		void StartCoroutine(string theName, object[] theArgs) {
			var theRoutine = new Routine { itsSteps = (IEnumerator)Find(theName).Invoke(this, theArgs) };
			itsRoutines.Add(theRoutine);
			Step(theRoutine);
		}

		// Runs a coroutine to its next yield: null resumes next frame, WaitForSeconds once the game time has passed.
		internal void Step(Routine theRoutine) {
			theRoutine.itsFrame = Engine.frameCount;
			if (theRoutine.itsSteps.MoveNext()) {
				// Any other yielded value, a nested coroutine included, resumes on the next frame
				// here, whereas Unity waits for a yielded coroutine to finish.
				theRoutine.itsWakeTime = (theRoutine.itsSteps.Current is WaitForSeconds theWait) ? Time.time + theWait.itsSeconds : 0f;
			} else {
				itsRoutines.Remove(theRoutine);
			}
		}

		internal bool isRunning {
			get { return isAwake && !isDying && enabled && gameObject.activeInHierarchy; }
		}

		internal void Wake() {
			if (!isAwake && !isDying) {
				isAwake = true;
				Call("Awake", new object[0]);
			}
		}

		internal void StartAndFindUpdate() {
			isStarted = true;
			itsUpdate = Find("Update");
			Call("Start", new object[0]);
		}

		internal void RunUpdate() {
			itsUpdate?.Invoke(this, null);
		}

		MethodInfo Find(string theName) {
			return GetType().GetMethod(theName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}

		// Message methods are found by name, private ones too.
		internal void Call(string theName, object[] theArgs) {
			Find(theName)?.Invoke(this, theArgs);
		}
	}

	// The engine's part that the host drives: loading a scene and stepping frames.
	public static class Engine {
		public static float frameTime = 1f / 60f;
		internal static readonly List<GameObject> itsObjects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> itsBehaviours = new List<MonoBehaviour>();
		internal static readonly List<Component> itsDying = new List<Component>();
		internal static bool isLoading;
		internal static int frameCount;

		// Drops the old scene, lets theBuild create the new one, then wakes it in creation order.
		public static void LoadScene(Action theBuild) {
			itsObjects.Clear();
			itsBehaviours.Clear();
			itsDying.Clear();
			frameCount = 0;
			Time.time = 0f;
			Input.Reset();
			Application.isQuitCalled = false;
			isLoading = true;
			theBuild();
			isLoading = false;
			foreach (MonoBehaviour theBehaviour in itsBehaviours.ToArray()) {
				if (theBehaviour.gameObject.activeInHierarchy) {
					theBehaviour.Wake();
				}
			}
		}

		// One frame: time advances, then Start, Update and the coroutines run; destroys take effect last.
		public static void Step() {
			frameCount ++;
			Time.deltaTime = frameTime;
			Time.time += frameTime;
			Input.NextFrame();
			MonoBehaviour[] theBehaviours = itsBehaviours.ToArray();
			foreach (MonoBehaviour theBehaviour in theBehaviours) {
				if (theBehaviour.isRunning && !theBehaviour.isStarted) {
					theBehaviour.StartAndFindUpdate();
				}
			}
			foreach (MonoBehaviour theBehaviour in theBehaviours) {
				if (theBehaviour.isRunning && theBehaviour.isStarted) {
					theBehaviour.RunUpdate();
				}
			}
			foreach (MonoBehaviour theBehaviour in theBehaviours) {
				foreach (MonoBehaviour.Routine theRoutine in theBehaviour.itsRoutines.ToArray()) {
					if (theBehaviour.itsRoutines.Contains(theRoutine) && theRoutine.itsFrame < frameCount && theRoutine.itsWakeTime <= Time.time) {
						theBehaviour.Step(theRoutine);
					}
				}
			}
			foreach (Component theComponent in itsDying) {
				theComponent.isDestroyed = true;
				theComponent.gameObject.itsComponents.Remove(theComponent);
				itsBehaviours.Remove(theComponent as MonoBehaviour);
			}
			itsDying.Clear();
		}

		public static void Run(float theSeconds) {
			for (float theTime = 0f; theTime < theSeconds && !Application.isQuitCalled; theTime += frameTime) {
				Step();
			}
		}
	}
}
