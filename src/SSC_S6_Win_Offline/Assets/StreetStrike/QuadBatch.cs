using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

// Draws the highlight viewer's sprites through one dynamic mesh. Each TQuadEle owns a run of quads whose
// vertices, UVs and colours live in pinned arrays, so its pointers stay valid; the elements queued each frame
// are written to the mesh back to front (ascending sort key), only the first iLayers quads of each.
// A quad's vertices run top-left, top-right, bottom-right, bottom-left.
public class QuadBatch
{
    private UprMesh _mesh;

    private Vector3[] _verts;

    private Vector2[] _uvs;

    private Color32[] _cols;

    private GCHandle[] _handles;

    private int _maxQuads;

    private int _usedQuads;

    private int _outQuads;

    private int _lastOutQuads;

    private List<TQuadEle> _queue = new List<TQuadEle>();

    public QuadBatch(int maxQuads, int layer)
    {
        _maxQuads = maxQuads;
        _verts = new Vector3[maxQuads * 4];
        _uvs = new Vector2[maxQuads * 4];
        _cols = new Color32[maxQuads * 4];
        _handles = new GCHandle[] { GCHandle.Alloc(_verts, GCHandleType.Pinned), GCHandle.Alloc(_uvs, GCHandleType.Pinned), GCHandle.Alloc(_cols, GCHandleType.Pinned) };
        _mesh = MeshCreate.CreateMesh("QuadBatch", maxQuads * 4, UprMesh.Flags.Vertices | UprMesh.Flags.UV0 | UprMesh.Flags.VCols | UprMesh.Flags.Dynamic, layer);
        _mesh.InitMaterial("UPR/UprSprite");
        int[] indices = new int[maxQuads * 6];
        for (int i = 0; i < maxQuads; i++)
        {
            indices[i * 6 + 0] = i * 4 + 0;
            indices[i * 6 + 1] = i * 4 + 1;
            indices[i * 6 + 2] = i * 4 + 2;
            indices[i * 6 + 3] = i * 4 + 2;
            indices[i * 6 + 4] = i * 4 + 3;
            indices[i * 6 + 5] = i * 4 + 0;
        }
        _mesh.Apply();
        _mesh.mf.mesh.triangles = indices;
    }

    public void Destroy()
    {
        UnityEngine.Object.Destroy(_mesh.go);
        for (int i = 0; i < _handles.Length; i++)
        {
            _handles[i].Free();
        }
    }

    public void SetTexture(Texture2D tex)
    {
        _mesh.mat.SetTexture("_MainTex", tex);
    }

    public unsafe void Quad_Create(TQuadEle q, int quadCount)
    {
        if (_usedQuads + quadCount > _maxQuads)
        {
            throw new InvalidOperationException("QuadBatch holds " + _maxQuads + " quads");
        }
        q.iSet = _usedQuads;
        q.iLayers = quadCount;
        q.pV = (Vector3*)_handles[0].AddrOfPinnedObject() + _usedQuads * 4;
        q.pUV = (Vector2*)_handles[1].AddrOfPinnedObject() + _usedQuads * 4;
        q.pCol = (Color32*)_handles[2].AddrOfPinnedObject() + _usedQuads * 4;
        _usedQuads += quadCount;
        SetQuadEleColours(q, 0, new Color32(255, 255, 255, 255), quadCount);
    }

    public unsafe void SetQuadEleColours(TQuadEle q, int vertexOffset, Color32 colour, int quadCount)
    {
        for (int i = 0; i < quadCount * 4; i++)
        {
            q.pCol[vertexOffset + i] = colour;
        }
    }

    public unsafe void SetQuadEleAlpha(TQuadEle q, int vertexOffset, byte alpha, int quadCount)
    {
        for (int i = 0; i < quadCount * 4; i++)
        {
            q.pCol[vertexOffset + i].a = alpha;
        }
    }

    // The element's pixel rectangle, placed by its offsets from pos.
    public void SetQuadVerts(TQuadEle q, int vertexOffset, Vector3 pos, SpritePageElement e)
    {
        SetQuadVertsSkew(q, vertexOffset, pos, e, 0f);
    }

    public void SetQuadVertsSkew(TQuadEle q, int vertexOffset, Vector3 pos, SpritePageElement e, float skew)
    {
        SetCorners(q, vertexOffset, pos.x + e.iTLX, pos.y - e.iTLY, pos.x + e.iBRX, pos.y - e.iBRY, pos.z, skew);
        SetQuadUVCrop(q, vertexOffset, e, 0f, 0f, 1f, 1f);
    }

    // A w by h quad centred on pos.
    public void SetQuadVertsWH(TQuadEle q, int vertexOffset, Vector3 pos, SpritePageElement e, float w, float h)
    {
        SetQuadVertsWHSkew(q, vertexOffset, pos, e, w, h, 0f);
    }

    public void SetQuadVertsWHSkew(TQuadEle q, int vertexOffset, Vector3 pos, SpritePageElement e, float w, float h, float skew)
    {
        SetCorners(q, vertexOffset, pos.x - w * 0.5f, pos.y + h * 0.5f, pos.x + w * 0.5f, pos.y - h * 0.5f, pos.z, skew);
        SetQuadUVCrop(q, vertexOffset, e, 0f, 0f, 1f, 1f);
    }

    // The element scaled and turned by rot radians about pos.
    public unsafe void SetQuadVertsRotScale(TQuadEle q, int vertexOffset, Vector3 pos, SpritePageElement e, float rot, float scale)
    {
        float halfW = (e.iBRX - e.iTLX) * scale * 0.5f;
        float halfH = (e.iBRY - e.iTLY) * scale * 0.5f;
        float cos = Mathf.Cos(rot);
        float sin = Mathf.Sin(rot);
        Vector3* v = q.pV + vertexOffset;
        for (int i = 0; i < 4; i++)
        {
            float x = (i == 0 || i == 3) ? -halfW : halfW;
            float y = (i < 2) ? halfH : -halfH;
            v[i] = new Vector3(pos.x + x * cos - y * sin, pos.y + x * sin + y * cos, pos.z);
        }
        SetQuadUVCrop(q, vertexOffset, e, 0f, 0f, 1f, 1f);
    }

    public void SetQuadRect(TQuadEle q, int vertexOffset, float x0, float y0, float z, float x1, float y1)
    {
        SetCorners(q, vertexOffset, x0, y0, x1, y1, z, 0f);
    }

    // Maps the quad onto the part of the element between the fractions (u0, v0) and (u1, v1), v0 being its top.
    public unsafe void SetQuadUVCrop(TQuadEle q, int vertexOffset, SpritePageElement e, float u0, float v0, float u1, float v1)
    {
        float left = e.fU0 + (e.fU1 - e.fU0) * u0;
        float right = e.fU0 + (e.fU1 - e.fU0) * u1;
        float top = e.fV0 + (e.fV1 - e.fV0) * v0;
        float bottom = e.fV0 + (e.fV1 - e.fV0) * v1;
        Vector2* uv = q.pUV + vertexOffset;
        uv[0] = new Vector2(left, top);
        uv[1] = new Vector2(right, top);
        uv[2] = new Vector2(right, bottom);
        uv[3] = new Vector2(left, bottom);
    }

    // A size by size square centred on pos, keeping its UVs.
    public void SetQuadPosSize(TQuadEle q, int vertexOffset, Vector3 pos, float size)
    {
        SetQuadSpecial(q, vertexOffset, pos, size, size);
    }

    // A w by h quad centred on pos, keeping its UVs.
    public void SetQuadSpecial(TQuadEle q, int vertexOffset, Vector3 pos, float w, float h)
    {
        SetCorners(q, vertexOffset, pos.x - w * 0.5f, pos.y + h * 0.5f, pos.x + w * 0.5f, pos.y - h * 0.5f, pos.z, 0f);
    }

    public void SetQuad(TQuadEle q, Vector3 pos, SpritePageElement e)
    {
        SetQuadVerts(q, 0, pos, e);
    }

    public void Quad_AddToSorted(TQuadEle q, int sortKey)
    {
        q.iSort = sortKey;
        _queue.Add(q);
    }

    // Orders the queue by ascending key, keeping the queue order between equal keys.
    public void Batch_SortList()
    {
        for (int i = 1; i < _queue.Count; i++)
        {
            TQuadEle q = _queue[i];
            int j = i - 1;
            while (j >= 0 && _queue[j].iSort > q.iSort)
            {
                _queue[j + 1] = _queue[j];
                j--;
            }
            _queue[j + 1] = q;
        }
    }

    // Writes the queued elements to the mesh's vertex arrays in queue order and empties the queue.
    public void Batch_AddSorted()
    {
        for (int i = 0; i < _queue.Count; i++)
        {
            TQuadEle q = _queue[i];
            int count = q.iLayers * 4;
            Array.Copy(_verts, q.iSet * 4, _mesh.verts, _outQuads * 4, count);
            Array.Copy(_uvs, q.iSet * 4, _mesh.UV0, _outQuads * 4, count);
            Array.Copy(_cols, q.iSet * 4, _mesh.cols, _outQuads * 4, count);
            _outQuads += q.iLayers;
        }
        _queue.Clear();
    }

    // Adds what was queued since Batch_AddSorted on top, clears last frame's leftover quads and pushes the frame to the mesh.
    public void Apply()
    {
        Batch_AddSorted();
        if (_lastOutQuads > _outQuads)
        {
            Array.Clear(_mesh.verts, _outQuads * 4, (_lastOutQuads - _outQuads) * 4);
        }
        _mesh.Apply();
        _lastOutQuads = _outQuads;
        _outQuads = 0;
    }

    private unsafe void SetCorners(TQuadEle q, int vertexOffset, float x0, float y0, float x1, float y1, float z, float skew)
    {
        Vector3* v = q.pV + vertexOffset;
        v[0] = new Vector3(x0 + skew, y0, z);
        v[1] = new Vector3(x1 + skew, y0, z);
        v[2] = new Vector3(x1, y1, z);
        v[3] = new Vector3(x0, y1, z);
    }
}
