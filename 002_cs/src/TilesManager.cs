/*
 * Keeps a list of hexagonal tiles on a grid and draws them each frame with Graphics.DrawMesh, in
 * the editor as well as in play mode. Start builds one shared hexagon mesh, scales its UVs to the
 * first atlas element, matches each tile to an atlas element and may merge all tiles into one
 * mesh. In edit mode Update draws every tile separately from the shared mesh, with its colour and
 * atlas rectangle passed through a reused MaterialPropertyBlock, and can overlay a red frame
 * around a selection area. Otherwise it draws only the merged mesh that generateMesh builds.
 * cellToWorld and worldPositionToCellCenter convert between grid cells and positions, and the
 * selection helpers fill m_selectedTile, which is drawn last.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Start and Update also run outside play mode, so tiles are drawn while editing the scene.
/// </summary>
[ExecuteInEditMode]
public class TilesManager : MonoBehaviour
{
    /// <summary>
    /// Each tile's m_Position is a grid cell; CheckMultiCell keeps only one tile per cell.
    /// </summary>
    public List<TileParameter> m_tiles = new List<TileParameter>();

    /// <summary>
    /// Rebuilt by generateMesh and drawn by RepaintGeneratedMesh only when edit-mode drawing is
    /// off.
    /// </summary>
    private Mesh m_generatedMesh;



    public Material m_EditorMaterial;
    public Material m_SquareMaterial;
    public exAtlas m_atlas;
    public bool m_drawEditMode = true;

    /// <summary>
    /// Corner distance of each hexagon; with m_TileMeshGrid also 7, neighbour centres are sqrt(3)*7
    /// ≈ 12.12 apart, exactly twice the hexagon's edge midpoint distance, so adjacent tiles touch
    /// edge to edge.
    /// </summary>
    public int m_TileSize = 7;
    /// <summary>
    /// Grid spacing factor used by cellToWorld and its inverse in worldPositionToCellCenter.
    /// </summary>
    public int m_TileMeshGrid = 7;

    /// <summary>
    /// Shared single hexagon in the XZ plane, centred on the origin, reused for every tile draw and
    /// copied into the merged mesh.
    /// </summary>
    private Mesh m_mesh;

    /// <summary>
    /// Outline ring built lazily by DrawSelectedTile and dropped by reset so it is rebuilt with
    /// current values.
    /// </summary>
    private Mesh EditorMesh;

    public int TileSize
    {
        get { return m_TileSize; }
        // Works because every hexagon corner lies at the same distance from the origin: setting 10
        // moves each corner to distance 10. Needs m_mesh to exist; the merged mesh keeps its old
        // size until generateMesh runs again.
        set
        {
            Vector3[] resizedVertices = new Vector3[m_mesh.vertices.Length];
            for (int i = 0; i < m_mesh.vertices.Length; i++)
            {
                resizedVertices[i] = m_mesh.vertices[i].normalized * value;
            }

            m_mesh.vertices = resizedVertices;
            m_mesh.RecalculateBounds();
            m_TileSize = value;
            Repaint();
        }
    }

    /// <summary>
    /// Reused for every draw call, so each draw clears it first so one tile's colour or offset does
    /// not leak into the next.
    /// </summary>
    private MaterialPropertyBlock materialProperty;
    public float thickness = 0.05f;
    public Color EditorColor = Color.white;
    /// <summary>
    /// Tiles listed here are skipped in Repaint's first pass and drawn after all others.
    /// </summary>
    public List<TileParameter> m_selectedTile = new List<TileParameter>();



    void Start()
    {
        m_mesh = BuildHexagone();
        materialProperty = new MaterialPropertyBlock();

        // Play mode switches Update to drawing the merged mesh instead of individual tiles.
        if (Application.isPlaying)
        {
            m_drawEditMode = false;
        }
        // Without an atlas Start stops after creating the mesh and property block, leaving tiles
        // unbuilt.
        if (m_atlas == null)
        {
            UnityEngine.Logger.LogWarning("Tile manager bad Configuration");
            return;
        }

        createUV(m_atlas.elements[0].coords);

        foreach (TileParameter tile in m_tiles)
        {
            tile.Build(m_atlas);

            // An index of -1 after Build falls back to the first atlas element, and the tile's
            // name is locked.
            if (tile.m_spriteInfoIndex == -1)
            {
                tile.lockName = true;
                UnityEngine.Logger.Log("can't find: " + tile.GetName());
                tile.m_spriteInfoIndex = 0;
            }

            SetTexCoord(tile, m_atlas.elements[tile.m_spriteInfoIndex]);
        }

        // The merged mesh is only built when no child MeshRenderer exists.
        if (GetComponentInChildren<MeshRenderer>() == null)
        {
            generateMesh();
        }

        Repaint();
    }

    /// <summary>
    /// Corners sit at 30°, 90°, ... 330° around the origin at radius m_TileSize, and UVs map the
    /// unit circle onto the 0..1 square.
    /// </summary>
    Mesh BuildHexagone()
    {
        float scale = m_TileSize;
        Mesh mesh;
        int vertexCount = 6;
        Vector3[] vertex = new Vector3[vertexCount];
        Vector2[] UVs = new Vector2[vertexCount];
        Vector3[] normals = new Vector3[vertexCount];
        Color[] colors = new Color[vertexCount];

        mesh = new Mesh();
        mesh.vertices = new Vector3[6];

        for (int i = 0; i < 6; i++)
        {
            Vector3 v = Rotate(Vector3.right, i * 60 * Mathf.PI / 180 + Mathf.PI / 6);
            UVs[i] = new Vector2((v.x + 1) / 2, (v.z + 1) / 2);
            vertex[i] = scale * v;
            normals[i] = Vector3.zero;
            colors[i] = Color.white;
        }

        mesh.vertices = vertex;
        mesh.uv = UVs;
        mesh.colors = colors;
        mesh.normals = normals;

        // Three corner triangles plus the central triangle 0-2-4 cover the hexagon with four
        // triangles, twelve indices.
        mesh.triangles = new int[]
        {
            0, 1, 2,
            0, 2, 4,
            2, 3, 4,
            4, 5, 0
        };

        mesh.name = "superHexagone";
        return mesh;
    }

    /// <summary>
    /// Copies the shared hexagon once per tile: tile k gets vertices 6k..6k+5, and its triangle
    /// indices are shifted by 6k, so tile 2 uses vertices 12-17. Needs m_mesh and at least one
    /// atlas element.
    /// </summary>
    public void generateMesh()
    {
        if (EditorMesh != null)
        {
            EditorMesh.Clear();
        }

        if (m_generatedMesh != null)
        {
            m_generatedMesh.Clear();
        }
        // Resets the shared UVs to the first element's scale before they are copied per tile.
        createUV(m_atlas.elements[0].coords);

        m_generatedMesh = new Mesh();

        int vertexCount = m_tiles.Count * m_mesh.vertices.Length;

        Vector3[] vertex = new Vector3[vertexCount];
        Vector2[] UVs = new Vector2[vertexCount];
        Vector3[] normals = new Vector3[vertexCount];
        int[] triangles = new int[m_tiles.Count * m_mesh.triangles.Length];
        Color[] colors = new Color[vertexCount];

        for (int index = 0; index < m_tiles.Count; index++)
        {
            TileParameter t = m_tiles[index];

            for (int i = 0; i < m_mesh.vertices.Length; i++)
            {
                // Positions are local to the grid; RepaintGeneratedMesh applies the transform when
                // drawing.
                vertex[index * m_mesh.vertices.Length + i] = m_mesh.vertices[i] + cellToWorld(t.m_Position);

                // Rotates the texture by whole corners: orientation 120 gives offset 2, and for
                // corner 4 the sum exceeds 5, so offset becomes -4 and its UV lands in slot 0.
                // Integer division turns 90 into 1.
                int offset = t.orientation / 60;
                offset = (i + offset > 5) ? offset - 6 : offset;

                // The tile's atlas x and y from m_Coords shift the shared, width-scaled UVs onto
                // its sprite.
                UVs[index * m_mesh.vertices.Length + i + offset] = m_mesh.uv[i] + new Vector2(t.m_Coords.x, t.m_Coords.y);
                normals[index * m_mesh.vertices.Length + i + offset] = Vector3.up;
                colors[index * m_mesh.vertices.Length + i] = t.m_color;
            }

            // The twelve writes mirror the four triangles of the shared hexagon, each offset to
            // this tile's vertex block.
            triangles[index * m_mesh.triangles.Length] = m_mesh.triangles[0] + index * m_mesh.vertices.Length;
            triangles[index * m_mesh.triangles.Length + 1] = m_mesh.triangles[1] + index * m_mesh.vertices.Length;
            triangles[index * m_mesh.triangles.Length + 2] = m_mesh.triangles[2] + index * m_mesh.vertices.Length;

            triangles[index * m_mesh.triangles.Length + 3] = m_mesh.triangles[3] + index * m_mesh.vertices.Length;
            triangles[index * m_mesh.triangles.Length + 4] = m_mesh.triangles[4] + index * m_mesh.vertices.Length;
            triangles[index * m_mesh.triangles.Length + 5] = m_mesh.triangles[5] + index * m_mesh.vertices.Length;

            triangles[index * m_mesh.triangles.Length + 6] = m_mesh.triangles[6] + index * m_mesh.vertices.Length;
            triangles[index * m_mesh.triangles.Length + 7] = m_mesh.triangles[7] + index * m_mesh.vertices.Length;
            triangles[index * m_mesh.triangles.Length + 8] = m_mesh.triangles[8] + index * m_mesh.vertices.Length;

            triangles[index * m_mesh.triangles.Length + 9] = m_mesh.triangles[9] + index * m_mesh.vertices.Length;
            triangles[index * m_mesh.triangles.Length + 10] = m_mesh.triangles[10] + index * m_mesh.vertices.Length;
            triangles[index * m_mesh.triangles.Length + 11] = m_mesh.triangles[11] + index * m_mesh.vertices.Length;
        }

        m_generatedMesh.vertices = vertex;
        m_generatedMesh.uv = UVs;
        m_generatedMesh.normals = normals;
        m_generatedMesh.triangles = triangles;
        m_generatedMesh.colors = colors;

        // Bounds are recomputed so culling matches the merged extent.
        m_generatedMesh.RecalculateBounds();
        m_generatedMesh.RecalculateNormals();
        m_generatedMesh.name = "generatedMesh";
    }

    public Mesh getGeneratedMesh()
    {
        return m_generatedMesh;
    }

    public float cameraRotation;



    private List<Vector3> m_SquarePointList;

    public bool m_drawSquareMesh;

    private Rect m_selectSquare;

    /// <summary>
    /// DrawMesh draws for one frame only, so tiles are redrawn every Update.
    /// </summary>
    void Update()
    {
        // Created here too so Update can draw even if Start has not created it.
        if (materialProperty == null)
        {
            materialProperty = new MaterialPropertyBlock();
        }

        if (m_drawEditMode == true)
        {
            Repaint();

            if (m_drawSquareMesh == true)
            {
                materialProperty.Clear();
                materialProperty.AddColor("_Color", Color.red);

                // With fewer than four points Update returns early, skipping the flag reset below.
                if (m_SquarePointList.Count < 4)
                {
                    return;
                }

                CreateSquareEditor();

                // Raised 0.2 above the grid so the frame is drawn over the tiles.
                Graphics.DrawMesh(m_editorSquareMesh, new Vector3(0, 0.2f, 0), Quaternion.identity, m_SquareMaterial, 0, null, 0, materialProperty);
            }

            m_drawSquareMesh = false;
        }
        else
        {
            RepaintGeneratedMesh();
        }
    }

    void RepaintGeneratedMesh()
    {
        if (m_generatedMesh == null)
        {
            return;
        }
        materialProperty.Clear();
        // One draw call uses the component's position and rotation for the whole merged mesh.
        Graphics.DrawMesh(m_generatedMesh, transform.position, transform.rotation, m_atlas.material, 0, null, 0, materialProperty);
    }

    public void Refresh()
    {
        generateMesh();
        Repaint();
    }

    /// <summary>
    /// Each cell offset is turned by the transform's yaw only, then added to its position; selected
    /// tiles are drawn in a second pass, after the rest.
    /// </summary>
    void Repaint()
    {
        foreach (var tile in m_tiles)
        {
            if (m_selectedTile.Contains(tile) == true)
            {
                continue;
            }

            Vector3 cellWorldPosition = transform.position + Rotate(cellToWorld(tile.m_Position), transform.rotation.eulerAngles.y * Mathf.PI / 180);
            DrawHexagone(tile, cellWorldPosition);
        }

        foreach (var tile in m_selectedTile)
        {
            Vector3 cellWorldPosition = transform.position + Rotate(cellToWorld(tile.m_Position), transform.rotation.eulerAngles.y * Mathf.PI / 180);
            DrawHexagone(tile, cellWorldPosition);
        }
    }

    /// <summary>
    /// The tile's atlas rectangle (x, y, width, height) is passed as _CoordOffset, and the tile's
    /// own rotation is applied after the component's rotation.
    /// </summary>
    void DrawHexagone(TileParameter tile, Vector3 cellWorldPosition)
    {
        materialProperty.Clear();
        materialProperty.AddColor("_Color", tile.m_color);
        Vector4 coordOffsetVec = tile.m_Coords;
        materialProperty.AddColor("_CoordOffset", coordOffsetVec);
        Graphics.DrawMesh(m_mesh, cellWorldPosition, transform.rotation * tile.m_localRotation, m_atlas.material, 0, null, 0, materialProperty);
    }


    /// <summary>
    /// Draws the outline ring 0.1 above the cell with a full 0..1 coordinate rectangle and
    /// EditorColor.
    /// </summary>
    void DrawSelectedTile(TileParameter tileEditor)
    {
        if (EditorMesh == null)
        {
            CreateEditorMesh();
        }

        materialProperty.Clear();
        materialProperty.AddColor("_Color", EditorColor);
        Vector4 coordOffsetVec = new Vector4(0, 0, 1, 1);
        materialProperty.AddColor("_CoordOffset", coordOffsetVec);

        Graphics.DrawMesh(
            EditorMesh,
            transform.position + new Vector3(0, 0.1f, 0) + Rotate(cellToWorld(tileEditor.m_Position), transform.rotation.eulerAngles.y * Mathf.PI / 180),
            transform.rotation,
            m_EditorMaterial,
            0, null, 0, materialProperty);
    }

    public void SetTexCoord(TileParameter tile, exAtlas.Element info)
    {
        // Stores the element's rectangle on the tile, which DrawHexagone and generateMesh then
        // read.
        tile.m_Coords = new Vector4(info.coords.x, info.coords.y, info.coords.width, info.coords.height);
        tile.SetSpriteName(info.name);
    }

    public List<string> getSpriteList()
    {
        List<string> aux = new List<string>();
        foreach (exAtlas.Element e in m_atlas.elements)
        {
            aux.Add(e.name);
        }
        return aux;
    }

    /// <summary>
    /// Matches by reference; an element not found also returns 0, the same as the first element.
    /// </summary>
    public int getIndex(exAtlas.Element elmt)
    {
        for (int i = 0; i < m_atlas.elements.Length; i++)
        {
            if (m_atlas.elements[i] == elmt)
            {
                return i;
            }
        }

        return 0;
    }

    /// <summary>
    /// Uses the culture-sensitive string comparison; an unknown name returns the first element.
    /// </summary>
    public exAtlas.Element getElementByName(string elementName)
    {
        foreach (exAtlas.Element e in m_atlas.elements)
        {
            if (e.name.CompareTo(elementName) == 0)
            {
                return e;
            }
        }

        return m_atlas.elements[0];
    }

    Vector3 cellToWorld(Vector2 cellPosition)
    {
        // For cell (1, 2) with grid 7: x = (1 + 2*0.5)*sqrt(3)*7 ≈ 24.25 and z = 2*1.5*7 = 21; y
        // is always 0.
        return new Vector3((cellPosition.x + cellPosition.y * Mathf.Sin(Mathf.PI / 6)) * Mathf.Sqrt(3), 0, cellPosition.y * 1.5f)
            * m_TileMeshGrid;
    }

    public TileParameter GetTileOnGrid(Vector2 pos)
    {
        foreach (var tile in m_tiles)
        {
            // Unity's Vector2 equality is approximate, so positions within a tiny distance also
            // match.
            if (tile.m_Position == pos)
            {
                return tile;
            }
        }

        return null;
    }

    public TileParameter getTileAtWorldPosition(Vector3 worldPosition)
    {
        Vector2 cellCenter = worldPositionToCellCenter(worldPosition);
        foreach (var tile in m_tiles)
        {
            // Exact component comparison; the rounded cell from worldPositionToCellCenter holds
            // whole numbers.
            if (tile.m_Position.x == cellCenter.x && tile.m_Position.y == cellCenter.y)
            {
                return tile;
            }
        }

        return null;
    }

    /// <summary>
    /// Keeps the points for CreateSquareEditor, then marks a tile selected when the Y components of
    /// the cross products of consecutive corners, taken relative to its centre, never change sign.
    /// For square (0,0),(10,0),(10,10),(0,10) and centre (5,5) every edge gives -50, so the tile is
    /// inside. A centre on an edge still counts, and an empty list selects every tile.
    /// </summary>
    public void SelectTilesInSquare(List<Vector3> list)
    {
        m_SquarePointList = list;
        m_selectedTile.Clear();

        foreach (var tile in m_tiles)
        {
            Vector3 cellWorldPosition = transform.position +
                Rotate(cellToWorld(tile.m_Position), transform.rotation.eulerAngles.y * Mathf.PI / 180);

            float previousCross = 0.0f;
            bool isInside = true;
            for (int i = 0; i < list.Count; i++)
            {
                Vector3 A = list[i] - cellWorldPosition;
                Vector3 B = list[(i + 1) % list.Count] - cellWorldPosition;
                float cross = Vector3.Cross(A, B).y;
                if (previousCross == 0)
                {
                    previousCross = cross;
                }
                else if (previousCross * cross < 0)
                {
                    isInside = false;
                }
            }

            if (isInside)
            {
                m_selectedTile.Add(tile);
            }
        }
    }

    /// <summary>
    /// Inverts cellToWorld approximately, using m_TileMeshGrid, and then picks the nearest of four
    /// candidate cells. Truncation toward zero plus the sign step gives the two integers that
    /// bracket each coordinate, including negative ones.
    /// </summary>
    public Vector2 worldPositionToCellCenter(Vector3 worldPosition)
    {
        Vector3 localWorldPosition = worldPosition - transform.position;
        // Undoes the component's yaw so the point is in the grid's local frame.
        localWorldPosition = Rotate(localWorldPosition, -transform.eulerAngles.y * Mathf.PI / 180);
        // Inverts z = r*1.5*grid: z = 21 with grid 7 gives r = 2.
        float tempXY = localWorldPosition.z / (1.5f * m_TileMeshGrid);
        // Inverts the x formula: x ≈ 24.25 and z = 21 give 14 - 7 = 7, and dividing by grid 7
        // gives q = 1.
        float tempYZ = (localWorldPosition.x / Mathf.Sqrt(3)) - (localWorldPosition.z * Mathf.Sin(Mathf.PI / 6)) / 1.5f;
        tempYZ /= m_TileMeshGrid;

        // For -1.3 this gives (-1, -2); Mathf.Sign of 0 is 1, giving (0, 1).
        Vector2 pair1 = new Vector2((int)tempYZ, (int)tempYZ + Mathf.Sign(tempYZ));
        Vector2 pair2 = new Vector2((int)tempXY, (int)tempXY + Mathf.Sign(tempXY));
        Vector2 cell = new Vector2(pair1[0], pair2[0]);
        float minDist = float.MaxValue;
        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < 2; j++)
            {
                Vector3 center = cellToWorld(new Vector2(pair1[i], pair2[j]));

                // Compared in local space, since cellToWorld returns offsets from the grid origin.
                if ((center - localWorldPosition).magnitude < minDist)
                {
                    minDist = (center - localWorldPosition).magnitude;
                    cell = new Vector2(pair1[i], pair2[j]);
                }
            }
        }

        return cell;
    }

    /// <summary>
    /// Turns v about the Y axis by a radians in the same sense as Unity's yaw: a = 90° maps (1,0,0)
    /// to (0,0,-1).
    /// </summary>
    Vector3 Rotate(Vector3 v, float a)
    {
        float cos = (float)Mathf.Cos(a);
        float sin = (float)Mathf.Sin(a);

        return new Vector3((v.x * cos) + (v.z * sin), v.y, (v.z * cos) - (v.x * sin));
    }

    /// <summary>
    /// Only scales the hexagon UVs by the rect width; the rect's x and y are added later per tile.
    /// V is flipped relative to BuildHexagone: with width 0.25 the 30° corner maps to about (0.233,
    /// 0.1875).
    /// </summary>
    public void createUV(Rect uvCoords)
    {
        if (m_mesh == null)
        {
            // Start builds m_mesh and then calls this method again, which no longer recurses
            // because m_mesh exists.
            Start();
        }

        float scale = uvCoords.width;
        Vector2[] UVs = new Vector2[6];
        for (int i = 0; i < 6; i++)
        {
            Vector3 v = Rotate(Vector3.right, i * 60 * Mathf.PI / 180 + Mathf.PI / 6);
            UVs[i] = new Vector2((v.x + 1) / 2, -(v.z - 1) / 2) * scale;

        }
        m_mesh.uv = UVs;
    }






    /// <summary>
    /// Builds a new frame mesh each call from the four selection points, taken in the order 0, 1,
    /// 3, 2, with an inner ring offset by 1 unit per axis and turned by cameraRotation degrees.
    /// Eight triangles fill the band between the two rings.
    /// </summary>
    private void CreateSquareEditor()
    {
        float height = 1.0f;

        Vector3[] vertex = new Vector3[8];

        float deg2Rad = 0.017453292f;

        vertex[0] = m_SquarePointList[0];
        vertex[1] = m_SquarePointList[1];
        vertex[2] = m_SquarePointList[3];
        vertex[3] = m_SquarePointList[2];

        vertex[4] = m_SquarePointList[0] + Rotate(new Vector3(height, 0, height), cameraRotation * deg2Rad);
        vertex[5] = m_SquarePointList[1] + Rotate(new Vector3(height, 0, -height), cameraRotation * deg2Rad);
        vertex[6] = m_SquarePointList[3] + Rotate(new Vector3(-height, 0, height), cameraRotation * deg2Rad);
        vertex[7] = m_SquarePointList[2] + Rotate(new Vector3(-height, 0, -height), cameraRotation * deg2Rad);


        Vector2[] UVs = new Vector2[8]{
            new Vector3(0,0),
            new Vector3(0,1),
            new Vector3(1,0),
            new Vector3(1,1),

            new Vector3(0.1f, 0.1f),
            new Vector3(0.1f, 0.9f),
            new Vector3(0.9f, 0.1f),
            new Vector3(0.9f, 0.9f)};

        Vector3[] normals = new Vector3[8]{
            Vector3.zero,
            Vector3.zero,
            Vector3.zero,
            Vector3.zero,
            Vector3.zero,
            Vector3.zero,
            Vector3.zero,
            Vector3.zero
        };

        m_editorSquareMesh = new Mesh();
        m_editorSquareMesh.vertices = vertex;
        m_editorSquareMesh.uv = UVs;
        m_editorSquareMesh.normals = normals;

        m_editorSquareMesh.triangles = new int[] { 0, 5, 4, 0, 1, 5, 1, 7, 5, 1, 3, 7, 3, 6, 7, 3, 2, 6, 2, 4, 6, 2, 0, 4 };

        m_editorSquareMesh.name = "square";
        m_editorSquareMesh.RecalculateBounds();
    }

    private Mesh m_editorSquareMesh;

    /// <summary>
    /// Even vertices sit at the corners at m_TileSize and odd ones at (1 - thickness) of it, 7 and
    /// 6.65 for the defaults; two triangles per side join them, and the last pair wraps back to
    /// vertices 0 and 1.
    /// </summary>
    public void CreateEditorMesh()
    {
        int vertexCount = 6;

        Vector3[] vertex = new Vector3[2 * vertexCount];
        Vector2[] UVs = new Vector2[2 * vertexCount];
        Vector3[] normals = new Vector3[2 * vertexCount];

        EditorMesh = new Mesh();
        EditorMesh.vertices = new Vector3[2 * 6];

        for (int i = 0; i < 6; i++)
        {
            Vector3 v = Rotate(Vector3.right, i * 60 * Mathf.PI / 180 + Mathf.PI / 6);

            Vector3 outer = Rotate(Vector3.right * (1.0f - thickness), i * 60 * Mathf.PI / 180 + Mathf.PI / 6);

            // UVs are placed inside the first atlas element's rectangle, scaled by its width.
            Rect uvCoord = m_atlas.elements[0].coords;


            UVs[2 * i] = new Vector2(uvCoord.x, uvCoord.y) + new Vector2((v.x + 1) / 2, (v.z + 1) / 2) * uvCoord.width;
            UVs[2 * i + 1] = new Vector2(uvCoord.x, uvCoord.y) + new Vector2((outer.x + 1) / 2, (outer.z + 1) / 2) * uvCoord.width;

            vertex[2 * i] = m_TileSize * v;
            vertex[2 * i + 1] = m_TileSize * outer;

            normals[2 * i] = Vector3.zero;
            normals[2 * i + 1] = Vector3.zero;
        }

        EditorMesh.vertices = vertex;
        EditorMesh.uv = UVs;
        EditorMesh.normals = normals;
        EditorMesh.triangles = new int[] { 0, 3, 1, 0, 2, 3, 2, 5, 3, 2, 4, 5, 4, 7, 5, 4, 6, 7, 6, 9, 7, 6, 8, 9, 8, 11, 9, 8, 10, 11, 10, 1, 11, 10, 0, 1 };

        EditorMesh.name = "superHexagone";
        EditorMesh.RecalculateBounds();
    }

    /// <summary>
    /// Iterates over a copy so removals do not shift indices; whenever two tiles share a cell, the
    /// earlier one is removed and the later one kept. The selection is cleared first.
    /// </summary>
    public void CheckMultiCell()
    {
        m_selectedTile.Clear();

        List<TileParameter> tileList = new List<TileParameter>();
        tileList.AddRange(m_tiles);

        for (int i = tileList.Count - 1; i >= 0; i--)
        {
            for (int j = tileList.Count - 1; j >= i + 1; j--)
            {
                if (tileList[i].m_Position == tileList[j].m_Position)
                {
                    m_tiles.Remove(tileList[i]);
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the shared hexagon and its UVs, removes duplicate cells and redraws; the outline
    /// ring is rebuilt on its next use.
    /// </summary>
    public void reset()
    {
        EditorMesh = null;
        if (m_atlas == null)
        {
            UnityEngine.Logger.LogWarning("Tile manager bad Configuration");
            return;
        }

        m_mesh = BuildHexagone();
        createUV(m_atlas.elements[0].coords);
        CheckMultiCell();
        Repaint();
    }
}
