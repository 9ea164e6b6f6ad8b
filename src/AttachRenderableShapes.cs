/*
 * Builds a visible mesh from this object's static physics fixtures. Start handles polygon fixtures
 * first, then box fixtures, triangulating each outline and merging it into whatever mesh the
 * MeshFilter already holds. Each static circle fixture instead gets a sphere loaded from
 * Resources, placed at the circle's world centre, scaled to its diameter and parented here.
 * Dynamic fixtures of every kind are skipped.
 */
using UnityEngine;

using System.Collections.Generic;

[RequireComponent (typeof(MeshFilter))]
[RequireComponent( typeof(MeshRenderer))]
public class AttachRenderableShapes : MonoBehaviour {

	private MeshFilter filter;

	void Start() {
	
		AddPolygonFixtures();

		AddBoxFixtures();

		AddSpheresForCircleColliders();
	}
	
	private void AddBoxFixtures()
	{
		LPFixtureBox[] boxFixtures = this.GetComponents<LPFixtureBox>();
		foreach(LPFixtureBox box in boxFixtures)
		{
			// Only static fixtures get geometry; dynamic boxes are passed over.
			if(!box.isFixtureStatic())
			{
				continue;
			}
			
			TriangulatePolygon(this.convertVector3ToVector2(box.GetPoints()));
		}
	}

	private void AddPolygonFixtures()
	{
		LPFixturePoly[] polyFixtures = this.GetComponents<LPFixturePoly>();
		foreach(LPFixturePoly poly in polyFixtures)
		{
			if(!poly.isFixtureStatic())
			{
				continue;
			}

			TriangulatePolygon(this.convertVector3ToVector2(poly.GetPoints()));
		}
	}

	private void AddSpheresForCircleColliders()
	{
		LPFixtureCircle[] circleFixtures = this.GetComponents<LPFixtureCircle>();
		foreach(LPFixtureCircle circle in circleFixtures)
		{
			if(!circle.isFixtureStatic())
			{
				continue;
			}

			Object sphereAsset = Resources.Load("SphereNoMaterial");
			GameObject instantiatedSphere = Instantiate(sphereAsset) as GameObject;
			// position
			Vector3 sphereLocation = circle.transform.TransformPoint(
				new Vector3(circle.Offset.x, circle.Offset.y, 0.0f)
			);
			// The world position is set before parenting, and SetParent keeps world position by
			// default, so the sphere stays on the circle.
			instantiatedSphere.transform.position = sphereLocation;
			// scale
			Vector3 lossyScale = circle.transform.lossyScale * circle.Radius * 2.0f;
			// Uses the larger of the x and y of the scaled diameter for a uniform sphere; e.g.
			// lossy scale (1,2,1) with radius 0.5 gives (1,2,1), so scale 2.
			float scale = Mathf.Max(lossyScale.x, Mathf.Max(lossyScale.y, lossyScale.y));
			instantiatedSphere.transform.localScale = new Vector3(scale, scale, scale);
			// etc
			instantiatedSphere.layer = 8;
			instantiatedSphere.transform.SetParent(this.gameObject.transform);
		}
	}
	
	/// <summary>
	/// Triangulates one 2D outline into a flat mesh at z = 0 and adds it to the shared MeshFilter,
	/// so repeated calls accumulate all shapes into one mesh.
	/// </summary>
	private void TriangulatePolygon(Vector2[] vertices2D)
	{
		Triangulator tr = new Triangulator(vertices2D);
		int[] indices = tr.Triangulate();
		
		
		// Create the Vector3 vertices
		Vector3[] vertices = new Vector3[vertices2D.Length];
		for (int i=0;i<vertices.Length;i++) {
			vertices[i] = new Vector3(vertices2D[i].x, vertices2D[i].y, 0);
		}
		
		// Create the mesh
		Mesh msh = new Mesh();
		msh.vertices = vertices;
		msh.triangles = indices;
		msh.RecalculateNormals();
		msh.RecalculateBounds();
		
		filter = this.gameObject.GetComponent<MeshFilter>();
		
		// Set up game object with mesh;
		if(filter.sharedMesh == null)
		{
			filter.mesh = msh;
		}
		else {
			
			// Combines the existing mesh with the new one into a fresh mesh, merging submeshes and
			// ignoring transforms, so vertices keep their fixture-local coordinates.
			CombineInstance[] combine = new CombineInstance[2];
			
			combine[0].mesh = filter.sharedMesh;
			combine[1].mesh = msh;
			
			
			((MeshFilter)transform.GetComponent("MeshFilter")).mesh = new Mesh();
			((MeshFilter)transform.GetComponent("MeshFilter")).mesh.CombineMeshes(combine, true, false);
		}

	}
	
	/// <summary>
	/// Drops z from each point via Vector3 to Vector2 conversion, keeping the list order the
	/// triangulator relies on.
	/// </summary>
	private Vector2[] convertVector3ToVector2(List<Vector3> list)
	{
		Vector2[] resultantArray = new Vector2[list.Count];
		
		for(int i=0; i<list.Count; i++)
		{
			resultantArray[i] = list[i];
		}
		
		return resultantArray;
	}
}
