// Stand-in for the Unity engine: objects, game objects, components and the transform hierarchy.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object {
		public string name;
		internal bool isDestroyed;

		public static implicit operator bool(Object theObject) {
			return (object)theObject != null && !theObject.isDestroyed;
		}

		// Takes effect at the end of the frame; the component gets no further calls from now on.
		public static void Destroy(Object theObject) {
			Component theComponent = (Component)theObject;
			theComponent.isDying = true;
			(theComponent as MonoBehaviour)?.itsRoutines.Clear();
			Engine.itsDying.Add(theComponent);
		}

		// Copies a game object with its children and components; copied behaviours are fresh
		// instances with their public fields copied, and references into the copied tree point at the copies.
		public static Object Instantiate(Object theOriginal, Transform theParent) {
			var theMap = new Dictionary<Object, Object>();
			GameObject theCopy = Copy((GameObject)theOriginal, theParent, theMap);
			theCopy.name += "(Clone)";
			foreach (var thePair in theMap) {
				if (thePair.Value is MonoBehaviour) {
					foreach (FieldInfo theField in thePair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
						object theValue = theField.GetValue(thePair.Key);
						if (theValue is Object theRef && theMap.ContainsKey(theRef)) {
							theValue = theMap[theRef];
						}
						theField.SetValue(thePair.Value, theValue);
					}
				}
			}
			if (theCopy.activeInHierarchy) {
				foreach (MonoBehaviour theBehaviour in theCopy.transform.GetComponentsInChildren<MonoBehaviour>(false)) {
					theBehaviour.Wake();
				}
			}
			return theCopy;
		}

		static GameObject Copy(GameObject theSource, Transform theParent, Dictionary<Object, Object> theMap) {
			var theCopy = new GameObject(theSource.name);
			theCopy.activeSelf = theSource.activeSelf;
			theCopy.transform.parent = theParent;
			theCopy.transform.localPosition = theSource.transform.localPosition;
			theCopy.transform.localEulerAngles = theSource.transform.localEulerAngles;
			theMap[theSource] = theCopy;
			theMap[theSource.transform] = theCopy.transform;
			foreach (Component theComponent in theSource.itsComponents) {
				if (theComponent is Transform) {
					continue;
				}
				Component theNew = (theComponent is MonoBehaviour)
					? (Component)Activator.CreateInstance(theComponent.GetType())
					: (Component)theComponent.MemberwiseClone();
				theCopy.Attach(theNew);
				theMap[theComponent] = theNew;
			}
			foreach (Transform theChild in theSource.transform.itsChildren) {
				Copy(theChild.gameObject, theCopy.transform, theMap);
			}
			return theCopy;
		}
	}

	public class GameObject : Object {
		public readonly Transform transform = new Transform();
		public bool activeSelf { get; internal set; } = true;
		internal readonly List<Component> itsComponents = new List<Component>();

		public GameObject(string theName) {
			name = theName;
			Attach(transform);
			Engine.itsObjects.Add(this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		// Awake runs at once, unless the scene is still loading or the object is inactive.
		public T AddComponent<T>() where T : Component, new() {
			T theComponent = new T();
			Attach(theComponent);
			if (theComponent is MonoBehaviour theBehaviour && !Engine.isLoading && activeInHierarchy) {
				theBehaviour.Wake();
			}
			return theComponent;
		}

		internal void Attach(Component theComponent) {
			theComponent.gameObject = this;
			itsComponents.Add(theComponent);
			if (theComponent is MonoBehaviour theBehaviour) {
				Engine.itsBehaviours.Add(theBehaviour);
			}
		}

		public T GetComponent<T>() where T : class {
			foreach (Component theComponent in itsComponents) {
				if (theComponent is T theFound) {
					return theFound;
				}
			}
			return null;
		}

		// Deactivating stops the coroutines below; activating wakes the behaviours that never woke.
		public void SetActive(bool theValue) {
			activeSelf = theValue;
			foreach (MonoBehaviour theBehaviour in transform.GetComponentsInChildren<MonoBehaviour>(true)) {
				if (!theValue) {
					theBehaviour.itsRoutines.Clear();
				} else if (!Engine.isLoading && theBehaviour.gameObject.activeInHierarchy) {
					theBehaviour.Wake();
				}
			}
		}

		internal void Collect<T>(List<T> theList, bool isInactiveIncluded) {
			if (isInactiveIncluded || activeInHierarchy) {
				foreach (Component theComponent in itsComponents) {
					if (theComponent is T theFound) {
						theList.Add(theFound);
					}
				}
				foreach (Transform theChild in transform.itsChildren) {
					theChild.gameObject.Collect(theList, isInactiveIncluded);
				}
			}
		}
	}

	public class Component : Object {
		internal bool isDying;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : class {
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>(bool theIncludeInactive) {
			var theList = new List<T>();
			gameObject.Collect(theList, theIncludeInactive);
			return theList.ToArray();
		}

		public void SendMessage(string theName, SendMessageOptions theOptions) {
			Send(theName, new object[0]);
		}

		public void SendMessage(string theName, object theValue, SendMessageOptions theOptions) {
			Send(theName, new[] { theValue });
		}

		// Calls the method of that name on every behaviour of the object, if it has one.
		void Send(string theName, object[] theArgs) {
			foreach (MonoBehaviour theBehaviour in gameObject.itsComponents.FindAll(c => c is MonoBehaviour)) {
				theBehaviour.Call(theName, theArgs);
			}
		}
	}

	public class Transform : Component {
		internal readonly List<Transform> itsChildren = new List<Transform>();
		Transform itsParent;
		public Vector3 localPosition;
		public Vector3 localEulerAngles;

		public Transform parent {
			get { return itsParent; }
			set {
				itsParent?.itsChildren.Remove(this);
				itsParent = value;
				itsParent?.itsChildren.Add(this);
			}
		}

		// Rotation and scale are left out: the game only moves objects.
		public Vector3 position {
			get { return (itsParent == null) ? localPosition : itsParent.position + localPosition; }
		}

		// Finds a direct child by name, inactive ones too.
		public Transform Find(string theName) {
			return itsChildren.Find(c => c.gameObject.name == theName);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}
}
