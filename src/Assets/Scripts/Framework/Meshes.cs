/*
 * Builds Unity mesh objects for a pitch scene. MeshCreate makes a GameObject with a MeshFilter and
 * MeshRenderer and wraps it in an UprMesh, allocating CPU-side vertex arrays only when the flags
 * ask for them. Apply later copies those arrays into the mesh. Two loaders read binary TextAssets
 * from Resources: one holds plain vertex, UV and index lists, and the other holds quad elements
 * that take their UVs from a sprite page. Pitch.Create uses both to build a weather-textured
 * ground quad, a line mesh parented under it, and a stadium mesh.
 */
using UnityEngine;
using System;
using System.IO;
using Newtonsoft.Json;

/// <summary>
/// Pairs a GameObject's mesh components with CPU-side arrays; values written into the arrays reach
/// the mesh only when Apply runs.
/// </summary>
public class UprMesh
{
    public GameObject go;
    public MeshFilter mf;
    public MeshRenderer mr;

    public int iVertCount;
    /// <summary>
    /// Fixed at creation; it decides which arrays CreateMesh allocates (only with Dynamic) and
    /// which arrays Apply uploads.
    /// </summary>
    public Flags iFlags;

    public Material mat;

    public Vector3[] verts;

    public Vector2[] UV0;
    public Vector2[] UV1;
    public Color32[] cols;

    /// <summary>
    /// Creates a new Material for this mesh and assigns it to the renderer; SetTexture and
    /// SetColour use mat, so this must run before them.
    /// </summary>
    public void InitMaterial(string shader)
    {
        mat = new Material(Shader.Find(shader));
        mr.material = mat;
    }

    public void SetTexture(string name, string filename)
    {
        // The path is relative to a Resources folder, and the loaded asset is cast to Texture.
        mat.SetTexture(name,(Texture)Resources.Load(filename));       
    }

    public void SetColour(string name, Color col)
    {
        mat.SetColor(name, col);
    }

    /// <summary>
    /// Vertices are always uploaded, and each optional channel only when its bit is set; each
    /// uploaded channel array needs the same length as verts.
    /// </summary>
    public void Apply()
    {
        mf.mesh.vertices = verts;
        if ((iFlags&Flags.UV0)!=0)
        {          
           mf.mesh.uv = UV0;
        }
        if ((iFlags & Flags.UV1) != 0)
        {
            mf.mesh.uv2 = UV1;
        }
        if ((iFlags & Flags.VCols) != 0)
        {       
            mf.mesh.colors32 = cols;
        }    
    }

    /// <summary>
    /// Fills the four UVs of one quad starting at iVert, in the corner order
    /// (U0,V0),(U1,V0),(U1,V1),(U0,V1); for example, iVert 8 writes UV0[8] to UV0[11]. UV0 must
    /// already be allocated.
    /// </summary>
    public void SetVerts_SpriteImage(int iVert, SpritePageElement ele)
    {
        UV0[iVert + 0] = new Vector2(ele.fU0, ele.fV0);
        UV0[iVert + 1] = new Vector2(ele.fU1, ele.fV0);
        UV0[iVert + 2] = new Vector2(ele.fU1, ele.fV1);
        UV0[iVert + 3] = new Vector2(ele.fU0, ele.fV1);
    }

    /// <summary>
    /// Bits combine by OR, so Clear adds nothing; for example, UV0|VCols|Dynamic is 26.
    /// </summary>
    [Flags]
    public enum Flags
    {
        Clear    = 0,
        Vertices = 1,
        UV0      = 2,
        UV1      = 4,
        VCols    = 8,
        Dynamic  = 16,
    };
};

public class MeshCreate
{
    /// <summary>
    /// Disables light probes, reflection probes and shadows on the renderer. Without the Dynamic
    /// bit, every array field stays null, and the caller must write data to the mesh directly.
    /// </summary>
    public static UprMesh CreateMesh(string ObjName, int iMaxVerts, UprMesh.Flags flags,int iLayer)
    {
        UprMesh uprMesh = new UprMesh();

        GameObject go = new GameObject(ObjName);

        go.layer = iLayer;

        MeshFilter mf = go.AddComponent(typeof(MeshFilter)) as MeshFilter;
        MeshRenderer mr = go.AddComponent(typeof(MeshRenderer)) as MeshRenderer;

        mr.lightProbeUsage = UnityEngine.Rendering.LightProbeUsage.Off;
        mr.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        mr.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;

        mr.receiveShadows = false;

        if ((flags &UprMesh.Flags.Dynamic)!=0)
        {
            uprMesh.verts = new Vector3[iMaxVerts];
            if ((flags & UprMesh.Flags.UV0) != 0)
            {
                uprMesh.UV0 = new Vector2[iMaxVerts];
            }
            if ((flags & UprMesh.Flags.UV1) != 0)
            {
                uprMesh.UV1 = new Vector2[iMaxVerts];
            }
            if ((flags & UprMesh.Flags.VCols) != 0)
            {
                uprMesh.cols = new Color32[iMaxVerts];
            }
        }
        uprMesh.iFlags = flags;
        uprMesh.go = go;
        uprMesh.mf = mf;
        uprMesh.mr = mr;
        return uprMesh;
    }

    /// <summary>
    /// Reads an Int16 vertex count, then five floats per vertex (x, y, z, u, v), then an Int16
    /// index count and that many Int16 indices. For example, 4 vertices take 2 + 4*20 = 82 bytes
    /// before the index count.
    /// </summary>
    public static UprMesh CreateMesh(string ObjName, string fname,int iLayer)
    {
        BinaryReader br = new BinaryReader(new MemoryStream((Resources.Load(fname) as TextAsset).bytes));

        Int16 iVerts = br.ReadInt16();

        // Clear allocates no wrapper arrays, so the local arrays below go straight onto the mesh.
        UprMesh uprMesh = CreateMesh(ObjName, (int)iVerts, UprMesh.Flags.Clear,iLayer);

        MeshFilter mf = uprMesh.mf;

        Vector3[] verts = new Vector3[iVerts];
        Vector2[] uv = new Vector2[iVerts];

        for (int i = 0; i < iVerts; i++)
        {
            verts[i].x = br.ReadSingle();
            verts[i].y = br.ReadSingle();
            verts[i].z = br.ReadSingle();

            uv[i].x = br.ReadSingle();
            uv[i].y = br.ReadSingle();
        }
        Int16 nIndices = br.ReadInt16();

        int[] indices = new int[nIndices];

        for (int i = 0; i < nIndices; i++)
        {
            indices[i] = br.ReadInt16();
        }

        uprMesh.InitMaterial("UPR/UprSprite");
        uprMesh.SetTexture("_MainTex", "SSC/LINE");

        Mesh m = mf.mesh;

        m.colors = null;

        // Vertices are assigned before triangles because Unity checks triangle indices against the
        // current vertex count.
        m.vertices = verts;
        m.uv = uv;
        m.triangles = indices;

        return uprMesh;
    }

    /// <summary>
    /// Each element holds two skipped Int32s, a sprite index, four vertices of three floats plus
    /// four colour bytes each, then four floats and an Int32 that are read to advance the stream,
    /// giving 96 bytes per element.
    /// </summary>
    public static UprMesh CreateMesh2(string ObjName, string fname, TSpritePage spritePage, int iLayer)
    {
        BinaryReader br = new BinaryReader(new MemoryStream((Resources.Load(fname) as TextAsset).bytes));

        int nElements = br.ReadInt32();

        // Four vertices and six indices per element; for example, 10 elements give 40 vertices and
        // 60 indices.
        int iMaxVerts = nElements * 4;

        UprMesh uprMesh = CreateMesh(ObjName,
                            iMaxVerts,
                             UprMesh.Flags.Clear|
                             UprMesh.Flags.Vertices|
                             UprMesh.Flags.UV0|
                             UprMesh.Flags.VCols|
                             UprMesh.Flags.Dynamic, iLayer);

        MeshFilter mf = uprMesh.mf;

        int[] indices = new int[nElements * 6];
        for (int i = 0; i < nElements; i++)
        {
            br.ReadInt32();
            br.ReadInt32();
            int iSprite = br.ReadInt32();

            for (int v = 0; v < 4; v++)
            {
                float fx = br.ReadSingle();
                float fy = br.ReadSingle();
                float fz = br.ReadSingle();
			    // The file's y is discarded. Its x and z, scaled by 7.5, become the mesh's x and
			    // y, which lays the data flat in the XY plane at z 0.
			    fy = 0.0f;

                byte r = br.ReadByte();
				byte g = br.ReadByte();
				byte b = br.ReadByte();
				byte a = br.ReadByte();
                

				uprMesh.verts[i*4+v] = new Vector3(fx * 7.5f, fz * 7.5f, fy);
                uprMesh.cols[i*4+v] = new Color32(r, g, b, a);
            }

            float mat00 = br.ReadSingle();
            float mat01 = br.ReadSingle();
            float mat10 = br.ReadSingle();
            float mat11 = br.ReadSingle();
            int iChildren = br.ReadInt32();

            // Two triangles share the 0-2 diagonal; for example, element 3 gives 12,13,14 and
            // 14,15,12.
            indices[i*6 + 0] = i*4 + 0;
            indices[i*6 + 1] = i*4 + 1;
            indices[i*6 + 2] = i*4 + 2;

            indices[i*6 + 3] = i*4 + 2;
            indices[i*6 + 4] = i*4 + 3;
            indices[i*6 + 5] = i*4 + 0;

            // The sprite page element for iSprite supplies the UV rectangle that fills this quad.
            uprMesh.SetVerts_SpriteImage(i*4, spritePage.GetElement(iSprite));

        }

        uprMesh.InitMaterial("UPR/UprSprite");
        uprMesh.SetTexture("_MainTex", "SSC/STAD/Image");

        // Apply uploads the vertices, UV0 and colours first, so the triangles assigned next index
        // into an existing set of 4*nElements vertices.
        uprMesh.Apply();

        mf.mesh.triangles = indices;

        return uprMesh;
    }
};

public class Pitch
{
    public static void Destroy()
    {

    }
    /// <summary>
    /// Snow uses a fixed colour texture. Rain and other weather share one grass texture with
    /// different tints, and take the colour texture named for the chosen pitch.
    /// </summary>
    public static void Create(int iLayer, SSCData.EWeather weather, SSCData.EPitch epitch)
    {
        // Four vertices but Clear flags, so the quad data below is set directly on the mesh.
        UprMesh uprMesh = MeshCreate.CreateMesh("PITCH", 4, UprMesh.Flags.Clear,iLayer);

        uprMesh.InitMaterial("UPR/UprPitch");
        Color col;
        if (weather == SSCData.EWeather.Snow)
        {
             uprMesh.SetTexture("_MainTex", "SSC/Grass_SquarePhotSnow2");
             uprMesh.SetTexture("_ColourTex", "SSC/SNOW2");
            col = new Color(0.85f, 1.0f, 0.85f, 1.0f);
        }
        else
        {
            if (weather == SSCData.EWeather.Rain)
            {
                uprMesh.SetTexture("_MainTex", "SSC/Grass_SquarePhotoB44");
                col = new Color(0.6f, 1.0f, 0.6f, 1.0f);
            }
            else
            {
                uprMesh.SetTexture("_MainTex", "SSC/Grass_SquarePhotoB44");
                col = new Color(0.94f, 1.0f, 0.5f, 1.0f);
            }
            uprMesh.SetTexture("_ColourTex", SSCData.PitchFilename(epitch));
        }


        uprMesh.SetColour("_BaseColour", col);


        Vector2[] uv0 = new Vector2[4];
        Vector2[] uv1 = new Vector2[4];
        Vector3[] verts = new Vector3[4];

        // UV0 runs 0 to 13 across and 0 to -18 down, so the grass texture tiles over the quad when
        // it wraps. UV1 covers 0 to 1 once for the colour texture.
        uv0[0] = new Vector2(0, 0);
        uv0[1] = new Vector2(13f, 0);
        uv0[2] = new Vector2(13f, -18);
        uv0[3] = new Vector2(0, -18);

        uv1[0] = new Vector2(0.0f, 0.0f);
        uv1[1] = new Vector2(1.0f, 0.0f);
        uv1[2] = new Vector2(1.0f, -1.0f);
        uv1[3] = new Vector2(0.0f, -1.0f);

        // A 2250 by 3168 quad centred on the origin, with corners from top-left going clockwise to
        // match the UV order.
        verts[0] = new Vector3(-1125f, 1584f, 0);
        verts[1] = new Vector3(1125, 1584, 0);
        verts[2] = new Vector3(1125, -1584f, 0);
        verts[3] = new Vector3(-1125, -1584, 0);

        uprMesh.mf.mesh.vertices = verts;
        uprMesh.mf.mesh.uv=uv0;
        uprMesh.mf.mesh.uv2 =uv1;

        int[] indices=new int[6];

        indices[0] = 0;
        indices[1] = 1;
        indices[2] = 2;

        indices[3] = 2;
        indices[4] = 3;
        indices[5] = 0;

        uprMesh.mf.mesh.triangles = indices;

        // Parenting makes the line mesh follow the pitch's transform.
        UprMesh pitchLines = MeshCreate.CreateMesh("SSC/PitchLines", "SSC/Lines", iLayer);
        pitchLines.go.transform.parent = uprMesh.go.transform;

        // The stadium is not parented to the pitch, so it stays at the scene root.
        MeshCreate.CreateMesh2("Stadium", "SSC/STAD/Stad", TSpritePage.Load("SSC/STAD", 0),iLayer);
    }
};




/// <summary>
/// Holds raw pointers to a vertex position, UV and colour, plus sort, layer and set integers and an
/// index array; the pointer fields need unsafe code enabled.
/// </summary>
public class TQuadEle
{
    public unsafe Vector3* pV;
    public unsafe Vector2* pUV;
    public unsafe Color32* pCol;

    public int iSort;
    public int iLayers;
    public int iSet;
 
    public int[] indices;
};
