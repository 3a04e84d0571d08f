// Stand-in for the Unity engine: textures, sprites, renderers, the camera, 2D colliders and audio.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum TextureFormat { RGBA32 }
	public enum SpriteMeshType { FullRect, Tight }

	public class Texture2D : Object {
		public readonly int width, height;
		readonly Color[] itsPixels;

		public Texture2D(int theWidth, int theHeight) {
			width = theWidth;
			height = theHeight;
			itsPixels = new Color[theWidth * theHeight];
		}

		/// <summary>
		/// The format and the mip chain are ignored here.
		/// </summary>
		public Texture2D(int theWidth, int theHeight, TextureFormat theFormat, bool isMipChain) : this(theWidth, theHeight) {
		}

		public Color GetPixel(int theX, int theY) {
			return itsPixels[theY * width + theX];
		}

		public void SetPixel(int theX, int theY, Color theColor) {
			itsPixels[theY * width + theX] = theColor;
		}

		// There is no GPU to upload to: the pixels above are the texture.
		public void Apply() {
		}
	}

	public class Sprite : Object {
		public Rect rect { get; private set; }

		public static Sprite Create(Texture2D theTexture, Rect theRect, Vector2 thePivot, float thePixelsPerUnit, uint theExtrude, SpriteMeshType theMeshType) {
			if (theRect.x < 0 || theRect.y < 0 || theTexture.width < theRect.x + theRect.width || theTexture.height < theRect.y + theRect.height) {
				throw new ArgumentException("Sprite rect lies outside the texture " + theTexture.name);
			}
			return new Sprite { rect = theRect };
		}

		/// <summary>
		/// The border is dropped here, unlike Unity, which keeps it on the sprite for sliced
		/// drawing.
		/// </summary>
		public static Sprite Create(Texture2D theTexture, Rect theRect, Vector2 thePivot, float thePixelsPerUnit, uint theExtrude, SpriteMeshType theMeshType, Vector4 theBorder) {
			return Create(theTexture, theRect, thePivot, thePixelsPerUnit, theExtrude, theMeshType);
		}
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public bool enabled = true;
		public Vector2 size;
	}

	// An orthographic camera looking along z; screen pixels start at the bottom left.
	public class Camera : Behaviour {
		public static Camera main;
		public float orthographicSize = 5f;
		public int pixelWidth = 800;
		public int pixelHeight = 600;

		public Vector3 ScreenToViewportPoint(Vector3 thePoint) {
			return new Vector3(thePoint.x / pixelWidth, thePoint.y / pixelHeight, thePoint.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 thePoint) {
			float theUnitsPerPixel = orthographicSize * 2f / pixelHeight;
			Vector3 theCenter = transform.position;
			return new Vector3(theCenter.x + (thePoint.x - pixelWidth / 2f) * theUnitsPerPixel,
				theCenter.y + (thePoint.y - pixelHeight / 2f) * theUnitsPerPixel, theCenter.z + thePoint.z);
		}
	}

	public class BoxCollider2D : Behaviour {
		public Vector2 size = new Vector2(1f, 1f);
	}

	public struct RaycastHit2D {
		public BoxCollider2D collider;
	}

	public static class Physics2D {
		// With a zero direction: the enabled collider on an active object whose rectangle holds the point.
		public static RaycastHit2D Raycast(Vector2 theOrigin, Vector2 theDirection) {
			foreach (GameObject theObject in Engine.itsObjects) {
				BoxCollider2D theCollider = theObject.GetComponent<BoxCollider2D>();
				if (theCollider != null && theCollider.enabled && theObject.activeInHierarchy) {
					Vector3 theCenter = theObject.transform.position;
					if (new Rect(theCenter.x - theCollider.size.x / 2f, theCenter.y - theCollider.size.y / 2f, theCollider.size.x, theCollider.size.y).Contains(theOrigin)) {
						return new RaycastHit2D { collider = theCollider };
					}
				}
			}
			return new RaycastHit2D();
		}
	}

	public class AudioClip : Object {
	}

	public static class AudioListener {
		public static float volume = 1f;
	}

	// Prints what it plays, so a person and the tests can hear it.
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;

		public void PlayOneShot(AudioClip theClip, float theVolume) {
			Console.WriteLine("Audio: " + theClip.name + " (volume " + theVolume + ")");
		}

		public void Play() {
			Console.WriteLine("Audio: play " + clip.name);
		}

		public void Stop() {
			Console.WriteLine("Audio: stop " + clip.name);
		}
	}
}
