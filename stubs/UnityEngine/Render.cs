// Stand-in for Unity's rendering, text, audio and particle components: plain data, no pixels or sound.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine {
	public class Renderer : Component {
		public bool enabled = true;
		public Material sharedMaterial;
		[NonSerialized] bool own;
		// Like Unity, the first read gives this renderer its own copy of the shared material.
		public Material material {
			get {
				if (!own) { sharedMaterial = sharedMaterial == null ? new Material() : (Material)sharedMaterial.Copy(); own = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; own = true; }
		}
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}
	public class Sprite : Object { }

	public class MeshFilter : Component {
		public Mesh sharedMesh;
		public Mesh mesh {
			get { if (sharedMesh == null) sharedMesh = new Mesh(); return sharedMesh; }
			set { sharedMesh = value; }
		}
	}

	public struct CombineInstance {
		public Mesh mesh;
	}

	public class Mesh : Object {
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public int subMeshCount = 1;
		// Nothing draws, so there are no normals or bounds to keep.
		public void RecalculateNormals () { }
		public void RecalculateBounds () { }
		// Without matrices the vertices stay as they are; merged, all triangles form one submesh.
		public void CombineMeshes (CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices) {
			var verts = new List<Vector3>();
			var tris = new List<int>();
			foreach (CombineInstance c in combine) {
				tris.AddRange(c.mesh.triangles.Select(t => t + verts.Count));
				verts.AddRange(c.mesh.vertices);
			}
			vertices = verts.ToArray();
			triangles = tris.ToArray();
			subMeshCount = mergeSubMeshes ? 1 : combine.Length;
		}
	}

	public class Material : Object {
		public Vector2 mainTextureScale = Vector2.one;
		public Vector2 mainTextureOffset;
		public Texture mainTexture;
	}

	public enum TextureFormat { RGB24 = 3 }

	public class Texture : Object {
		public int width, height;
	}

	public class RenderTexture : Texture {
		public static RenderTexture active;
		public RenderTexture (int width, int height, int depth) { this.width = width; this.height = height; }
	}

	public class Texture2D : Texture {
		byte[] pixels;
		public Texture2D (int width, int height, TextureFormat format, bool mipChain) {
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 3];
		}
		// Nothing is drawn here, so what is read from the active render texture is blank (black).
		public void ReadPixels (Rect source, int destX, int destY) {
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
					if (destX + x < width && destY + y < height) Array.Clear(pixels, ((destY + y) * width + destX + x) * 3, 3);
		}
		public byte[] EncodeToPNG () {
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
				for (int y = height - 1; y >= 0; y--) {
					z.WriteByte(0);
					z.Write(pixels, y * width * 3, width * 3);
				}
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			Chunk(png, "IHDR", BigEndian(width).Concat(BigEndian(height)).Concat(new byte[] { 8, 2, 0, 0, 0 }).ToArray());
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static byte[] BigEndian (int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }
		static void Chunk (Stream s, string type, byte[] data) {
			byte[] body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			uint crc = 0xFFFFFFFF;
			foreach (byte b in body) {
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			s.Write(BigEndian(data.Length), 0, 4);
			s.Write(body, 0, body.Length);
			s.Write(BigEndian((int)~crc), 0, 4);
		}
	}

	public class TextMesh : Component {
		public string text = "";
	}

	// There is no sound: a played clip counts as playing for one second of game time.
	public class AudioSource : Behaviour {
		[NonSerialized] float playingUntil = -1;
		public bool isPlaying { get { return Time.time < playingUntil; } }
		public void Play () { playingUntil = Time.time + 1; }
	}

	// Counts what it emits and how long it has played; nothing is simulated or drawn.
	public class ParticleSystem : Component {
		public float playbackSpeed = 1;
		public bool isPlaying { get; private set; }
		public int particleCount { get; private set; }
		[NonSerialized] float started;
		public float time { get { return isPlaying ? Time.time - started : 0; } }
		public void Emit (int count) { particleCount += count; }
		public void Play () {
			if (!isPlaying) started = Time.time;
			isPlaying = true;
		}
		public void Stop () { isPlaying = false; }
	}
}
