/*
 * Triangulates a simple polygon by ear clipping and returns index triples into the input points.
 * It uses the signed area to walk the vertices counterclockwise. It repeatedly tests three
 * consecutive remaining vertices with Snip, cuts off each ear it finds, and removes the middle
 * vertex. If a full pass finds no ear, it returns only the triangles found so far.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class Triangulator
{
    private List<Vector2> m_points = new List<Vector2>();
   
    public Triangulator(Vector2[] points)
    {
        m_points = new List<Vector2>(points);
    }
   
    public int[] Triangulate()
    {
        List<int> indices = new List<int>();
       
        int n = m_points.Count;
        // Fewer than three points give an empty array.
        if (n < 3)
            return indices.ToArray();
       
        int[] V = new int[n];
        // Positive area means the points are counterclockwise. Otherwise the index list is
        // reversed, because Snip only accepts corners that turn left.
        if (Area() > 0)
        {
            for (int v = 0; v < n; v++)
                V[v] = v;
        }
        else
        {
            for (int v = 0; v < n; v++)
                V[v] = (n - 1) - v;
        }
       
        int nv = n;
        // Allows two tries per remaining vertex. Running out means no ear was found, as with
        // degenerate or self-intersecting input.
        int count = 2 * nv;
        int v2=0;
        for(int v=nv-1; nv>2; )
        {
            if( count-- <= 0 )
                return indices.ToArray();
            
            // u, v and w are consecutive positions in V, each wrapping to 0 past the end.
            int u = v;
            if (nv <= u)
                u = 0;
            v = u + 1;
            if (nv <= v)
                v = 0;
            int w = v + 1;
            if (nv <= w)
                w = 0;
          
            // On an ear, this records the triangle, removes v from V by shifting later entries
            // left, and resets the try budget.
            if (Snip(u, v, w, nv, V))
            {
                int a, b, c, s, t;
                a = V[u];
                b = V[v];
                c = V[w];
                indices.Add(a);
                indices.Add(b);
                indices.Add(c);
                ++v2;
                s = v;
                for (t = v + 1; t < nv; t++)
                {
                    V[s] = V[t];
                    s++;
                }
                
                nv--;
                count = 2 * nv;
            }
        }
      
        // Reversing the whole list flips each triangle's winding (a,b,c becomes c,b,a) and also
        // reverses the triangle order.
        indices.Reverse();
       
        return indices.ToArray();
    }
   
    private float Area()
    {
        int n = m_points.Count;
        // This is the shoelace formula. The unit square (0,0),(1,0),(1,1),(0,1) sums to 2 and
        // returns 1, positive for counterclockwise order.
        float A = 0.0f;
        int i = n - 1;
        int j = 0;
        while(j < n)
        {
            Vector2 pval = m_points[i];
            Vector2 qval = m_points[j];
            A += pval.x * qval.y - qval.x * pval.y;
            i = j++;
        }
        return A * 0.5f;
    }
   
    private bool Snip(int u, int v, int w, int n, int[] V)
    {
        int i;
        
        Vector2 A = m_points[V[u]];
        Vector2 B = m_points[V[v]];
        Vector2 C = m_points[V[w]];
        // The cross product of AB and AC must exceed epsilon, so collinear points and reflex
        // corners are rejected.
        if (Mathf.Epsilon > (((B.x - A.x) * (C.y - A.y)) - ((B.y - A.y) * (C.x - A.x))))
            return false;
        // Any other remaining vertex inside the candidate triangle, or on its edge, blocks the
        // ear. Only the first n entries of V are still in the polygon.
        for (i = 0; i < n; i++)
        {
            if ((i == u) || (i == v) || (i == w))
                continue;
            Vector2 P = m_points[V[i]];
            if (InsideTriangle(A, B, C, P))
                return false;
        }
        return true;
    }
   
    private bool InsideTriangle(Vector2 A, Vector2 B, Vector2 C, Vector2 P)
    {
        float ax, ay, bx, by, cx, cy, apx, apy, bpx, bpy, cpx, cpy;
        float cCROSSap, bCROSScp, aCROSSbp;
        
        ax = C.x - B.x; ay = C.y - B.y;
        bx = A.x - C.x; by = A.y - C.y;
        cx = B.x - A.x; cy = B.y - A.y;
        apx = P.x - A.x; apy = P.y - A.y;
        bpx = P.x - B.x; bpy = P.y - B.y;
        cpx = P.x - C.x; cpy = P.y - C.y;
       
        aCROSSbp = ax * bpy - ay * bpx;
        cCROSSap = cx * apy - cy * apx;
        bCROSScp = bx * cpy - by * cpx;
       
        // P counts as inside when it is on the left of, or on, all three edges of a
        // counterclockwise triangle.
        return ((aCROSSbp >= 0.0f) && (bCROSScp >= 0.0f) && (cCROSSap >= 0.0f));
    }
}
