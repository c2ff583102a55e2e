/*
 * Renders a replayed match highlight. Load builds one sprite page from the in-game sheet, hair,
 * skin and two recoloured team kits, and then creates the goals, pitch and weather particles. Each
 * Update call turns the current replay frame, interpolated toward the next, into positions for 22
 * player sprites, the ball, a second ball quad and both goals. It depth-sorts them into one
 * QuadBatch and moves an orthographic camera after the ball. Calls have an order: SetTeam,
 * SetWeather and SetPitch before Load, which reads them; Load and a camera from CameraCreate or
 * SetCamera before LoadHighlight; and SetFocusTeamEnd before key-player swaps, since it refills
 * PlayerOrder.
 */
using System;
using UnityEngine;

public class SSCVisual
{
    /// <summary>
    /// Creates two default teams and a batch with 260 passed as its size. Slots 0-21 are player
    /// draw slots, each with four elements; ApplyCurrentFrame writes their offsets 0, 4, 8 and 12
    /// as a ground-skewed copy, kit, skin and hair. Slot 22 is the ball and slot 23 a second ball
    /// quad, each with one element.
    /// </summary>
    public SSCVisual()
    {
        tTeams[0] = new SSCVisual.Team();
        tTeams[1] = new SSCVisual.Team();
        pBatch = new QuadBatch(260, SSCData.iSSCVisualLayer);
        tSprites = new SSCVisual.TSpriteObject[24];
        for (int i = 0; i < 22; i++)
        {
            tSprites[i].tQuad = new TQuadEle();
            pBatch.Quad_Create(tSprites[i].tQuad, 4);
        }
        tSprites[22].tQuad = new TQuadEle();
        pBatch.Quad_Create(tSprites[22].tQuad, 1);
        tSprites[23].tQuad = new TQuadEle();
        pBatch.Quad_Create(tSprites[23].tQuad, 1);
    }

    /// <summary>
    /// Releases the batch, drops the texture and replay, and destroys the scene objects found by
    /// name plus the camera's GameObject. It needs cam to be set, because cam.gameObject is read.
    /// </summary>
    public void Destroy()
    {
        pBatch.Destroy();
        pSpritePage.tex = null;
        rep = null;
        UnityEngine.Object.Destroy(GameObject.Find("Stadium"));
        UnityEngine.Object.Destroy(GameObject.Find("PITCH"));
        UnityEngine.Object.Destroy(cam.gameObject);
        pSpritePage = null;
    }

    public void SetWeather(SSCData.EWeather eW)
    {
        weather = eW;
    }

    public void SetPitch(SSCData.EPitch eP)
    {
        pitch = eP;
    }

    /// <summary>
    /// The colours are cloned, so later edits to the caller's array do not change the kit. AddKit
    /// reads cCols[0] to cCols[4], so cols needs at least five entries, and i must be 0 or 1.
    /// </summary>
    public void SetTeam(int i, SSCData.EKit style, Color32[] cols)
    {
        tTeams[i].eKitStyle = style;
        tTeams[i].cCols = (Color32[])cols.Clone();
    }

    /// <summary>
    /// Converts yards to render units. YARDSIZE is 15.625 × 1.44 = 22.5, so RENDERYARDS(58) = 1305.
    /// </summary>
    public static float RENDERYARDS(float f)
    {
        return f * YARDSIZE;
    }

    /// <summary>
    /// Mirroring flips only X. While bXFlip is set, ApplyCurrentFrame multiplies x by fXMulti and
    /// remaps animation frames and ball direction.
    /// </summary>
    public void SetMirror(bool state)
    {
        bXFlip = state;
        if (state)
        {
            fXMulti = -1f;
            return;
        }
        fXMulti = 1f;
    }

    /// <summary>
    /// Moves replay player iP0 into draw slot num + iP1, where num is 11 when focusTeam is AWAY,
    /// and puts that slot's old occupant where iP0 was. Example with HOME and identity order, iP0 =
    /// 7, iP1 = 2: PlayerOrder[7] becomes 2 and PlayerOrder[2] becomes 7. Only the first match is
    /// used, and if iP0 is absent nothing changes.
    /// </summary>
    private void PlayerSwap(int iP0, int iP1)
    {
        int num = 0;
        if (focusTeam == SSCData.ETeam.AWAY)
        {
            num = 11;
        }
        for (int i = 0; i < 22; i++)
        {
            if (PlayerOrder[i] == iP0)
            {
                PlayerOrder[i] = PlayerOrder[num + iP1];
                PlayerOrder[num + iP1] = iP0;
                return;
            }
        }
    }

    /// <summary>
    /// A key player ID of -1 means none, so nothing is swapped. A replay must be loaded, since rep
    /// is dereferenced.
    /// </summary>
    public void SetKeyPlayer(int iIndex)
    {
        if (rep.iKeyPlayerID == -1)
        {
            return;
        }
        PlayerSwap(rep.iKeyPlayerID, iIndex);
    }

    public void SetSecondaryPlayer(int iIndex)
    {
        if (rep.iSecondaryPlayerID == -1)
        {
            return;
        }
        PlayerSwap(rep.iSecondaryPlayerID, iIndex);
    }

    /// <summary>
    /// Clears mirroring and rebuilds PlayerOrder. HOME gives identity; AWAY exchanges the halves,
    /// so slot 0 shows replay player 11 and slot 11 shows player 0. Z is flipped when HOME gets any
    /// end other than NORTH, or AWAY gets SOUTH. Any earlier key-player swaps are lost.
    /// </summary>
    public void SetFocusTeamEnd(SSCData.ETeam team, SSCData.EEnd end)
    {
        bXFlip = (false);
        fXMulti = 1f;
        focusTeam = team;
        if (team == SSCData.ETeam.HOME)
        {
            for (int i = 0; i < 11; i++)
            {
                PlayerOrder[i] = i;
                PlayerOrder[i + 11] = i + 11;
            }
            if (end == SSCData.EEnd.NORTH)
            {
                bZFlip = (false);
                fZMulti = 1f;
                return;
            }
            bZFlip = (true);
            fZMulti = -1f;
            return;
        }
        else
        {
            for (int j = 0; j < 11; j++)
            {
                PlayerOrder[j] = j + 11;
                PlayerOrder[j + 11] = j;
            }
            if (end == SSCData.EEnd.SOUTH)
            {
                bZFlip = (true);
                fZMulti = -1f;
                return;
            }
            bZFlip = (false);
            fZMulti = 1f;
            return;
        }
    }

    /// <summary>
    /// Builds an orthographic camera with half-height 480 that renders only layer iLayer (the mask
    /// 1 &lt;&lt; iLayer, e.g. layer 8 gives 256) over solid green. It starts inactive, and Update
    /// does nothing until SetActive(true).
    /// </summary>
    public void CameraCreate(int iDepth, int iLayer)
    {
        GameObject gameObject = new GameObject("SSC CAMERA");
        cam = (gameObject.AddComponent(typeof(Camera)) as Camera);
        cam.transform.position = new Vector3(0f, 0f, -10f);
        cam.orthographic = (true);
        cam.orthographicSize = 480f;
        cam.cullingMask = 1 << iLayer;
        cam.clearFlags = (CameraClearFlags.SolidColor);
        cam.backgroundColor = new Color(0f, 0.6f, 0f);
        cam.useOcclusionCulling = (false);
        cam.depth = (float)iDepth;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Adopts an existing camera and deactivates it too, so both setup paths start off.
    /// </summary>
    public void SetCamera(Camera camera)
    {
        cam = camera;
        cam.gameObject.SetActive(false);
    }

    public void SetActive(bool state)
    {
        cam.gameObject.SetActive(state);
    }

    /// <summary>
    /// Loads the replay at SSC/HDB/ plus the entry's name, sets fProgress to 0 and draws once, so
    /// tSprites[22] holds the ball position. The camera is then placed over the ball at z -10,
    /// within CamConstrain's bounds. Load must already have run, because drawing reads the sprite
    /// page.
    /// </summary>
    public void LoadHighlight(HighlightsDB.THDBEntry dbEntry)
    {
        rep = Replay.Load("SSC/HDB/" + dbEntry.sName);
        fProgress = 0f;
        ApplyCurrentFrame();
        Vector3 vPos = tSprites[22].vPos;
        vPos.z = -10f;
        CamConstrain(ref vPos);
        cam.transform.position = vPos;
    }

    /// <summary>
    /// Recolours the team's kit image before adding it. Five TColourizer entries each pair one team
    /// colour, cCols[0] to cCols[4], with a fixed hue and a variance of 3, and Colourize_Image
    /// returns the new pixels. They are appended at the page's current element count, which then
    /// grows by the count LoadTo returns.
    /// </summary>
    private void AddKit(SSCVisual.Team pT, int ivOffset)
    {
        string sResName = SSCData.KitFilename(pT.eKitStyle);
        Texture2D texture2D = (Texture2D)Resources.Load(sResName + "/Image");
        Colourizer.TColourizer[] array = new Colourizer.TColourizer[5];
        int num;
        num = 0;
        array[num].cNewColour = pT.cCols[num];
        array[num].iHue = 0;
        array[num].iVariance = 3;
        num = 1;
        array[num].cNewColour = pT.cCols[num];
        array[num].iHue = 85;
        array[num].iVariance = 3;
        num = 2;
        array[num].cNewColour = pT.cCols[num];
        array[num].iHue = 169;
        array[num].iVariance = 3;
        num = 3;
        array[num].cNewColour = pT.cCols[num];
        array[num].iHue = 127;
        array[num].iVariance = 3;
        num = 4;
        array[num].cNewColour = pT.cCols[num];
        array[num].iHue = 182;
        array[num].iVariance = 3;
        Color32[] pixels = Colourizer.Colourize_Image(texture2D, array);
        int num2 = pSpritePage.iElementCount;
        pSpritePage.iElementCount += pSpritePage.LoadTo(sResName, num2, ivOffset, pixels, texture2D.height);
    }

    /// <summary>
    /// Appends the image's pixels unchanged at the current element count and advances the count by
    /// LoadTo's result.
    /// </summary>
    private void AddLayer(string sName, int ivOffset)
    {
        Texture2D texture = (Texture2D)Resources.Load(sName + "/Image");
        int num;
        TSpritePage pSpritePage = this.pSpritePage;
        int iElementCount = this.pSpritePage.iElementCount;
        int iLoadIndex = this.pSpritePage.iElementCount;
        num = pSpritePage.LoadTo(sName, iElementCount, ivOffset, texture.GetPixels32(), texture.height);
        this.pSpritePage.iElementCount = num + iLoadIndex;
    }

    /// <summary>
    /// Sets default colours for each player. Layer 0 is black at alpha 128. Skin (offset 8) is a
    /// random fraction of (200,90,27), and hair (offset 12) a random fraction of (200,200,0); a
    /// roll of 0.5 gives skin (100,45,13). PlayerSetVisual can replace these. The ball is tinted
    /// (255,128,64) in snow and white otherwise.
    /// </summary>
    private void PlayersInitVisual()
    {
        for (int i = 0; i < 22; i++)
        {
            float num = UnityEngine.Random.Range(0f, 1f);
            pBatch.SetQuadEleColours(tSprites[i].tQuad, 0, new Color32(0, 0, 0, 128), 1);
            pBatch.SetQuadEleColours(tSprites[i].tQuad, 8, new Color32((byte)(200f * num), (byte)(90f * num), (byte)(27f * num), 255), 1);
            num = UnityEngine.Random.Range(0f, 1f);
            pBatch.SetQuadEleColours(tSprites[i].tQuad, 12, new Color32((byte)(200f * num), (byte)(200f * num), 0, 255), 1);
            tSprites[i].iHairOffset = 0;
        }
        if (weather == SSCData.EWeather.Snow)
        {
            pBatch.SetQuadEleColours(tSprites[22].tQuad, 0, (new Color32(byte.MaxValue, (byte)128, (byte)64, byte.MaxValue)), 1);
        }
        else
        {
            pBatch.SetQuadEleColours(tSprites[22].tQuad, 0, (new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue)), 1);
        }
        pBatch.SetQuadEleColours(tSprites[23].tQuad, 0, (new Color32(0, 0, 0, 128)), 1);
    }

    /// <summary>
    /// Builds the page in a fixed order: the base sheet with 1440 passed, short hair, long hair,
    /// skin, then the two kits. iHairBase, iSkinBase and iPlayerBase record where each group
    /// starts. The offset passed grows by 60, 60, iPlayerFrameCount and 300. ApplyCurrentFrame
    /// reaches the second kit at iPlayerBase + iPlayerFrameCount, so the first kit must add that
    /// many elements. The goals are built after the texture is set, because they read page
    /// elements.
    /// </summary>
    public void Load()
    {
        pSpritePage = TSpritePage.Load("SSC/INGAME", 1440);
        int num = 70;
        iHairBase = pSpritePage.iElementCount;
        AddLayer("SSC/KITS/HAIR", num);
        num += 60;
        AddLayer("SSC/KITS/HAIRLONG", num);
        num += 60;
        iSkinBase = pSpritePage.iElementCount;
        AddLayer("SSC/KITS/SKIN", num);
        num += SSCData.iPlayerFrameCount;
        iPlayerBase = pSpritePage.iElementCount;
        AddKit(tTeams[0], num);
        num += 300;
        AddKit(tTeams[1], num);
        pBatch.SetTexture(pSpritePage.tex);
        Pitch_CreateGoals();
        Pitch.Create(SSCData.iSSCVisualLayer, weather, pitch);
        PlayersInitVisual();
        // Particles are created only for rain or snow, matching the branches in ApplyCurrentFrame
        // that render them.
        if (weather == SSCData.EWeather.Rain)
        {
            Rain_Init();
            return;
        }
        if (weather == SSCData.EWeather.Snow)
        {
            Snow_Init();
        }
    }

    /// <summary>
    /// The slot is (int)team * 11 + iPlayer, so a team value of 1 with player 4 writes slot 15.
    /// This is a draw slot, so after PlayerOrder changes it can show a different replay player. A
    /// hair alpha of 0 sets iLayers to 3 instead of 4, leaving out the hair element at offset 12.
    /// Each hair style value moves the hair frames on by 240.
    /// </summary>
    public void PlayerSetVisual(SSCData.ETeam team, int iPlayer, Color32 hair, Color32 skin, SSCData.EHair style = SSCData.EHair.SHORT)
    {
        int num = (int)team * 11 + iPlayer;
        pBatch.SetQuadEleColours(tSprites[num].tQuad, 8, skin, 1);
        if (hair.a == 0)
        {
            tSprites[num].tQuad.iLayers = 3;
        }
        else
        {
            pBatch.SetQuadEleColours(tSprites[num].tQuad, 12, hair, 1);
            tSprites[num].tQuad.iLayers = 4;
        }
        tSprites[num].iHairOffset = 240 * (int)style;
    }

    /// <summary>
    /// The goal lines sit 58 yards either side of centre: 1305 render units up and -1305 down.
    /// </summary>
    private float Pitch_GetTop()
    {
        return RENDERYARDS(58f);
    }

    private float Pitch_GetBottom()
    {
        return RENDERYARDS(-58f);
    }

    /// <summary>
    /// Builds each goal as eight sub-quads in a 4×2 grid, so the net can be moved column by column.
    /// The goal spans ±4.1 yards (±92.25 units), so each column is 184.5 / 4 = 46.125 wide. The
    /// first row takes texture v 0-0.3 and the second v 0.3-1. fTopGoalDests and fBottomGoalDests
    /// keep resting heights for Pitch_RenderGoals. goalTs and goalBs are single skewed quads tinted
    /// black at alpha 128.
    /// </summary>
    private void Pitch_CreateGoals()
    {
        goalT = new TQuadEle();
        pBatch.Quad_Create(goalT, 8);
        pBatch.SetQuadVertsWH(goalT, 0, new Vector3(0f, Pitch_GetTop(), 0f), pSpritePage.GetElement(2), 84.3f, 54f);
        float num = RENDERYARDS(4.1f);
        float num2 = RENDERYARDS(2.1f);
        float num3 = -num;
        float num4 = num;
        float num5 = Pitch_GetTop() + num2 + num2;
        float num6 = Pitch_GetTop();
        // num becomes the column width and num2 the signed height. With top = 1305, num5 = 1399.5
        // and num2 = -94.5, so the row split at num6 - num2 × 0.7 falls at 1371.15. The first row
        // spans 1399.5 to 1371.15, and the second row runs from there to 1305.
        num = (num4 - num3) / 4f;
        num2 = num6 - num5;
        num4 = num3 + num;
        for (int i = 0; i < 4; i++)
        {
            pBatch.SetQuadRect(goalT, i * 4, num3, num5, 0f, num4, num6 - num2 * 0.7f);
            pBatch.SetQuadUVCrop(goalT, i * 4, pSpritePage.GetElement(2), 0.25f * (float)i, 0f, 0.25f * (float)(i + 1), 0.3f);
            num3 = num4;
            num4 += num;
            fTopGoalDests[i] = num5;
        }
        // After four steps num3 is four columns right of the start, so it is moved back to the
        // left edge for the second row.
        num3 -= num * 4f;
        num4 = num3 + num;
        for (int j = 4; j < 8; j++)
        {
            pBatch.SetQuadRect(goalT, j * 4, num3, num6 - num2 * 0.7f, 0f, num4, num6);
            pBatch.SetQuadUVCrop(goalT, j * 4, pSpritePage.GetElement(2), 0.25f * (float)(j - 4), 0.3f, 0.25f * (float)(j - 4 + 1), 1f);
            num3 = num4;
            num4 += num;
            fTopGoalDests[j - 4] = num5 - 12f;
        }
        goalB = new TQuadEle();
        pBatch.Quad_Create(goalB, 8);
        pBatch.SetQuadVertsWH(goalB, 0, new Vector3(0f, Pitch_GetTop(), 0f), pSpritePage.GetElement(2), 84.3f, 54f);
        goalTs = new TQuadEle();
        pBatch.Quad_Create(goalTs, 1);
        pBatch.SetQuadVertsWHSkew(goalTs, 0, new Vector3(0f, Pitch_GetTop(), 0f), pSpritePage.GetElement(3), 90f, 70f, 25f);
        pBatch.SetQuadEleColours(goalTs, 0, (new Color32(0, 0, 0, 128)), 1);
        // The bottom goal is built the same way below its line. With bottom = -1305: num11 = -1305
        // + 4.5 + 49.5 = -1251, num12 = -1350, num8 = -99, and the rows split at -1350 + 69.3 =
        // -1280.7.
        float num7 = RENDERYARDS(4.1f);
        float num8 = RENDERYARDS(2.2f);
        float num9 = -num7;
        float num10 = num7;
        float num11 = Pitch_GetBottom() + RENDERYARDS(0.2f) + num8;
        float num12 = Pitch_GetBottom() + RENDERYARDS(0.2f) - num8;
        num7 = (num10 - num9) / 4f;
        num8 = num12 - num11;
        num10 = num9 + num7;
        for (int k = 0; k < 4; k++)
        {
            pBatch.SetQuadRect(goalB, k * 4, num9, num11, 0f, num10, num12 - num8 * 0.7f);
            pBatch.SetQuadUVCrop(goalB, k * 4, pSpritePage.GetElement(0), 0.25f * (float)k, 0f, 0.25f * (float)(k + 1), 0.3f);
            num9 = num10;
            num10 += num7;
            fBottomGoalDests[k] = num11;
        }
        num9 -= num7 * 4f;
        num10 = num9 + num7;
        for (int l = 4; l < 8; l++)
        {
            pBatch.SetQuadRect(goalB, l * 4, num9, num12 - num8 * 0.7f, 0f, num10, num12);
            pBatch.SetQuadUVCrop(goalB, l * 4, pSpritePage.GetElement(0), 0.25f * (float)(l - 4), 0.3f, 0.25f * (float)(l - 4 + 1), 1f);
            num9 = num10;
            num10 += num7;
            fBottomGoalDests[l - 4] = num12;
        }
        goalBs = new TQuadEle();
        pBatch.Quad_Create(goalBs, 1);
        pBatch.SetQuadVertsWHSkew(goalBs, 0, new Vector3(0f, Pitch_GetBottom() - RENDERYARDS(2.1f), 0f), pSpritePage.GetElement(1), 90f, 84f, 25f);
        pBatch.SetQuadEleColours(goalBs, 0, new Color32(0, 0, 0, 128), 1);
    }

    /// <summary>
    /// Animates the net that Update arms. State 1 moves the top goal's first row, state 2 the
    /// bottom goal's second row. At each of the three boundaries between columns, two vertices
    /// (4i+1 and 4i+4 on top) are set to rest height + sin(t + 0.9·column) × fAmplitude. Amplitude
    /// falls by 37/38 per call, so from 12 it drops below 1 after 94 calls and the state changes.
    /// Any other state value, such as 0 or 12, moves nothing.
    /// </summary>
    private unsafe void Pitch_RenderGoals()
    {
        int num = 0;
        if (iGoalAnim == 1)
        {
            for (int i = 0; i < 3; i++)
            {
                (goalT.pV + i * 4)[1].y = fTopGoalDests[num] + Mathf.Sin(t + (float)num * 0.9f) * fAmplitude;
                goalT.pV[(i + 1) * 4].y = fTopGoalDests[num] + Mathf.Sin(t + (float)num * 0.9f) * fAmplitude;
                num++;
            }
            t += 0.1f;
            fAmplitude = fAmplitude * 37f / 38f;
            if (fAmplitude < 1f)
            {
                iGoalAnim = 0;
                return;
            }
        }
        else if (iGoalAnim == 2)
        {
            for (int i = 4; i < 7; i++)
            {
                (goalB.pV + i * 4)[2].y = fBottomGoalDests[num] + Mathf.Sin(t + (float)num * 0.9f) * fAmplitude;
                (goalB.pV + (i + 1) * 4)[3].y = fBottomGoalDests[num] + Mathf.Sin(t + (float)num * 0.9f) * fAmplitude;
                num++;
            }
            t += 0.1f;
            fAmplitude = fAmplitude * 37f / 38f;
            if (fAmplitude < 1f)
            {
                iGoalAnim = 12;
            }
        }
    }

    /// <summary>
    /// Projects (0,0,0) and (1 yard, 1 yard) to get pixels per yard, halves the screen size in
    /// yards, and clamps the camera centre so the view stays within MaxCameraExtentX/Y. Example: at
    /// 22.5 pixels per yard, a 1920-wide screen gives 42.67 yards of half-width, so x stays within
    /// ±22.5 × (MaxCameraExtentX - 42.67). When the view is wider than the limit, the bound becomes
    /// 0 and the camera is centred.
    /// </summary>
    private void CamConstrain(ref Vector3 camPos)
    {
        Vector3 position = new Vector3(0f, 0f, 0f);
        Vector3 vector = cam.WorldToScreenPoint(position);
        position.x = RENDERYARDS(1f);
        position.y = RENDERYARDS(1f);
        Vector3 vector2 = cam.WorldToScreenPoint(position);
        float num = vector2.x - vector.x;
        float num2 = vector2.y - vector.y;
        float num3 = (float)Screen.width;
        float num4 = (float)Screen.height;
        float num5 = num3 / num * 0.5f;
        float num6 = num4 / num2 * 0.5f;
        float num7 = RENDERYARDS(SSCData.MaxCameraExtentX) - RENDERYARDS(num5);
        if (num7 < 0f)
        {
            num7 = 0f;
        }
        float num8 = RENDERYARDS(SSCData.MaxCameraExtentY) - RENDERYARDS(num6);
        if (num8 < 0f)
        {
            num8 = 0f;
        }
        if (camPos.x > num7)
        {
            camPos.x = num7;
        }
        if (camPos.x < -num7)
        {
            camPos.x = -num7;
        }
        if (camPos.y > num8)
        {
            camPos.y = num8;
        }
        if (camPos.y < -num8)
        {
            camPos.y = -num8;
        }
    }

    /// <summary>
    /// Draws one interpolated frame. Each position is the current frame plus the next delta times
    /// the fractional part of fProgress, so 12.25 adds a quarter of the delta. Replay values are
    /// scaled by 1.875; X is multiplied by fXMulti, and Z, times fZMulti, becomes screen y.
    /// </summary>
    public void ApplyCurrentFrame()
    {
        int num = iPlayerBase;
        Replay.TReplayFrame current = rep.current;
        Replay.TReplayFrameDelta nextDelta = rep.GetNextDelta(fProgress);
        float num2 = fProgress - Mathf.Floor(fProgress);
        for (int i = 0; i < 22; i++)
        {
            // Draw slot i shows replay player PlayerOrder[i]. Its animation frame passes through
            // SSCData's flip tables for each flipped axis.
            int num3 = PlayerOrder[i];
            int num4 = (int)current.tPlayers[num3].iAnimFrame;
            if (bXFlip)
            {
                num4 = SSCData.iFlipX[num4];
            }
            if (bZFlip)
            {
                num4 = SSCData.iFlipY[num4];
            }
            float num5 = (float)((int)current.tPlayers[num3].iPX) * 1.875f;
            num5 += (float)((int)nextDelta.tPlayers[num3].iPX) * 1.875f * num2;
            tSprites[i].vPos.x = num5 * fXMulti;
            float num6 = (float)((int)current.tPlayers[num3].iPZ) * 1.875f;
            num6 += (float)((int)nextDelta.tPlayers[num3].iPZ) * 1.875f * num2;
            tSprites[i].vPos.y = num6 * fZMulti;
            float num7 = (float)((int)current.tPlayers[num3].iPY) * 1.875f;
            num7 += (float)((int)nextDelta.tPlayers[num3].iPY) * 1.875f * num2;
            // Layer 0 is drawn skewed at the ground position, and the sort key is taken before
            // height is added, so a player at ground y 300 keys at -300 even in the air.
            pBatch.SetQuadVertsSkew(tSprites[i].tQuad, 0, tSprites[i].vPos, pSpritePage.GetElement(num4 + num), 20f);
            pBatch.Quad_AddToSorted(tSprites[i].tQuad, (int)(-(int)tSprites[i].vPos.y));
            // Height (replay Y × 1.875) is added to screen y at 0.8 scale for the kit, skin and
            // hair layers. All three use the same frame index within their own groups.
            tSprites[i].vPos.y += num7 * 0.8f;
            pBatch.SetQuadVerts(tSprites[i].tQuad, 4, tSprites[i].vPos, pSpritePage.GetElement(num4 + num));
            pBatch.SetQuadVerts(tSprites[i].tQuad, 8, tSprites[i].vPos, pSpritePage.GetElement(num4 + iSkinBase));
            pBatch.SetQuadVerts(tSprites[i].tQuad, 12, tSprites[i].vPos, pSpritePage.GetElement(num4 + iHairBase + (int)tSprites[i].iHairOffset));
            // After slot 10, the kit base moves on by iPlayerFrameCount, so slots 11-21 use the
            // second kit's frames.
            if (i == 10)
            {
                num += SSCData.iPlayerFrameCount;
            }
        }
        float num8 = (float)((int)current.tBall.iPX) * 1.875f;
        float num9 = (float)((int)current.tBall.iPZ) * 1.875f;
        float num10 = (float)((int)current.tBall.iPY) * 1.875f * 0.8f;
        num8 += (float)((int)nextDelta.tBall.iPX) * 1.875f * num2;
        num9 += (float)((int)nextDelta.tBall.iPZ) * 1.875f * num2;
        num10 += (float)((int)nextDelta.tBall.iPY) * 1.875f * 0.8f * num2;
        num8 *= fXMulti;
        num9 *= fZMulti;
        tSprites[22].vPos.x = num8;
        tSprites[22].vPos.y = num9;
        tSprites[22].vPos.y += num10;
        // Ball direction uses 4096 steps per turn, and rot converts it to radians as d·π/2048. An
        // X flip maps d to (4096 - d) & 4095, so 1024 becomes 3072. A Z flip maps d to (4096 - (d
        // + 2048)) & 4095, so 0 becomes 2048 and 1024 stays 1024.
        int num11 = (int)current.tBall.iDir;
        if (bXFlip)
        {
            num11 = (4096 - num11 & 4095);
        }
        if (bZFlip)
        {
            num11 = (4096 - (num11 + 2048) & 4095);
        }
        float rot = (float)num11 * 3.1415927f / 2048f;
        pBatch.SetQuadVertsRotScale(tSprites[22].tQuad, 0, tSprites[22].vPos, pSpritePage.GetElement((int)(rep.current.tBall.iAnimFrame + 4)), rot, 5.6f);
        pBatch.Quad_AddToSorted(tSprites[22].tQuad, (int)(-(int)(num9 - num10)));
        // Sprite 23 reuses the ball's frame and rotation at its ground position, shifted by
        // height/16 in y and height/32 in x. A height of 160 moves it 10 up and 5 right. Its sort
        // key is fixed at -2300.
        tSprites[23].vPos.x = num8;
        tSprites[23].vPos.y = num9;
        float num12 = (float)((int)current.tBall.iPY) * 1.875f;
        num12 += (float)((int)nextDelta.tBall.iPY) * 1.875f * num2;
        num12 *= 0.25f;
        tSprites[23].vPos.y += num12 * 0.25f;
        tSprites[23].vPos.x += num12 * 0.125f;
        pBatch.SetQuadVertsRotScale(tSprites[23].tQuad, 0, tSprites[23].vPos, pSpritePage.GetElement((int)(rep.current.tBall.iAnimFrame + 4)), rot, 5.6f);
        // The goals use fixed keys close to the negated goal-line y (∓1305), so they sort among
        // players standing near each line.
        pBatch.Quad_AddToSorted(tSprites[23].tQuad, -2300);
        pBatch.Quad_AddToSorted(this.goalTs, -1310);
        pBatch.Quad_AddToSorted(this.goalT, -1300);
        pBatch.Quad_AddToSorted(this.goalBs, 1359);
        pBatch.Quad_AddToSorted(this.goalB, 1360);
        pBatch.Batch_SortList();
        pBatch.Batch_AddSorted();
        if (weather == SSCData.EWeather.Rain)
        {
            Rain_Render();
        }
        else if (weather == SSCData.EWeather.Snow)
        {
            Snow_Render();
        }
        pBatch.Apply();
        // The camera follows the drawn ball position, height offset included, clamped by
        // CamConstrain.
        Vector3 vPos = tSprites[22].vPos;
        vPos.z = -10f;
        CamConstrain(ref vPos);
        cam.transform.position = vPos;
    }

    /// <summary>
    /// Returns false without advancing while the camera is inactive. Otherwise it draws the current
    /// frame first and then advances by fRate. It returns true once fProgress reaches the last
    /// frame index; with 200 frames and fRate 0.5 that happens on the 398th call. Flag bit 4 in the
    /// newly reached frame restarts the net animation at amplitude 12. The ball's drawn y decides
    /// which goal: above 0 means the top goal.
    /// </summary>
    public bool Update(float fRate)
    {
        if (!cam.gameObject.activeInHierarchy)
        {
            return false;
        }
        ApplyCurrentFrame();
        Pitch_RenderGoals();
        fProgress += fRate;
        rep.ProgressTo(fProgress);
        if ((rep.current.iFlags & 4) != 0)
        {
            fAmplitude = 12f;
            if (tSprites[22].vPos.y > 0f)
            {
                iGoalAnim = 1;
            }
            else
            {
                iGoalAnim = 2;
            }
        }
        return fProgress >= (float)(rep.iFrameCount - 1);
    }

    /// <summary>
    /// Returns the current frame's flags and clears them, so each event is reported once. Returns 0
    /// when no replay is loaded.
    /// </summary>
    public ushort GetFrameEvents()
    {
        if (rep == null)
        {
            return 0;
        }
        ushort iFlags = rep.current.iFlags;
        rep.current.iFlags = 0;
        return iFlags;
    }

    /// <summary>
    /// Creates 64 one-element flakes on page element 25. Their counters start at 60-149, so they
    /// first appear at staggered times.
    /// </summary>
    public void Snow_Init()
    {
        tSnow = new SSCVisual.TSnow[64];
        for (int i = 0; i < 64; i++)
        {
            tSnow[i].iCount = UnityEngine.Random.Range(60, 150);
            tSnow[i].fSize = UnityEngine.Random.Range(2f, 6f);
            tSnow[i].fAlpha = 0f;
            tSnow[i].pQ = new TQuadEle();
            pBatch.Quad_Create(tSnow[i].pQ, 1);
            pBatch.SetQuadUVCrop(tSnow[i].pQ, 0, pSpritePage.GetElement(25), 0f, 0f, 1f, 1f);
        }
    }

    /// <summary>
    /// Each flake counts down once per call. At 60, or at -1 after a full life, it respawns within
    /// ±30 yards of the camera in x and -10 to +29 yards in y, with size 3-8 and alpha 0, and its
    /// counter is set to 59. While below 60 it is drawn: size shrinks 1.5% per call, alpha closes
    /// 10% of the gap to 1 (first alpha byte 25), and the counter's bits choose the drift. Bit 16
    /// moves it left and down; other counts not divisible by 8 move right and down; multiples of 8
    /// move further right.
    /// </summary>
    public void Snow_Render()
    {
        for (int i = 0; i < 64; i++)
        {
            tSnow[i].iCount--;
            if (tSnow[i].iCount == 60 || tSnow[i].iCount == -1)
            {
                tSnow[i].x = this.cam.transform.position.x + UnityEngine.Random.Range(-30f, 30f) * RENDERYARDS(1f);
                tSnow[i].y = this.cam.transform.position.y + (float)UnityEngine.Random.Range(-10, 30) * RENDERYARDS(1f);
                tSnow[i].iCount = 59;
                tSnow[i].fSize = UnityEngine.Random.Range(0f, 1f) * 5f + 3f;
                tSnow[i].fAlpha = 0f;
            }
            else if (tSnow[i].iCount < 60)
            {
                float num = this.tSnow[i].fSize = this.tSnow[i].fSize * 0.985f;
                tSnow[i].fAlpha += (1f - tSnow[i].fAlpha) * 0.1f;
                byte b = (byte)(tSnow[i].fAlpha * 255f);
                if ((tSnow[i].iCount & 16) != 0)
                {
                    tSnow[i].x -= 0.1f * num;
                    tSnow[i].y -= 0.2f * num;
                }
                else if ((tSnow[i].iCount & 7) != 0)
                {
                    tSnow[i].x += 0.1f * num;
                    tSnow[i].y -= 0.2f * num;
                }
                else
                {
                    tSnow[i].x += 0.2f * num;
                    tSnow[i].y -= 0.1f * num;
                }
                pBatch.SetQuadPosSize(tSnow[i].pQ, 0, new Vector3(tSnow[i].x, tSnow[i].y, 0f), num);
                pBatch.SetQuadEleAlpha(tSnow[i].pQ, 0, b, 1);
                pBatch.Quad_AddToSorted(tSnow[i].pQ, 0);
            }
        }
    }

    /// <summary>
    /// Uses the snow countdown scheme with 64 drops on element 18 at a fixed alpha of 168, and sets
    /// up the splash pool too.
    /// </summary>
    public void Rain_Init()
    {
        tRain = new SSCVisual.TRain[64];
        for (int i = 0; i < 64; i++)
        {
            tRain[i].iCount = UnityEngine.Random.Range(60, 150);
            tRain[i].pQ = new TQuadEle();
            pBatch.Quad_Create(tRain[i].pQ, 1);
            pBatch.SetQuadUVCrop(tRain[i].pQ, 0, pSpritePage.GetElement(18), 0f, 0f, 1f, 1f);
            pBatch.SetQuadEleAlpha(tRain[i].pQ, 0, 168, 1);
        }
        Splashes_Init();
    }

    /// <summary>
    /// Drops respawn near the camera at a count of 60 or -1. Then, for 59 calls, each is drawn and
    /// moved 4.8 left and 12 down, travelling 708 units down over its life.
    /// </summary>
    public void Rain_Render()
    {
        for (int i = 0; i < 64; i++)
        {
            tRain[i].iCount--;
            if (tRain[i].iCount == 60 || tRain[i].iCount == -1)
            {
                tRain[i].x = cam.transform.position.x + UnityEngine.Random.Range(-30f, 30f) * RENDERYARDS(1f);
                tRain[i].y = cam.transform.position.y + (float)UnityEngine.Random.Range(-10, 30) * RENDERYARDS(1f);
                tRain[i].iCount = 59;
            }
            else if (tRain[i].iCount < 60)
            {
                pBatch.SetQuadSpecial(tRain[i].pQ, 0, new Vector3(tRain[i].x, tRain[i].y, 0f), 2f, 12f);
                pBatch.Quad_AddToSorted(tRain[i].pQ, 0);
                tRain[i].x -= 4.8f;
                tRain[i].y -= 12f;
            }
        }
        Splashes_Render();
    }

    /// <summary>
    /// Creates 12 splash quads at alpha 168 with counters 13-44, so their first cycles are
    /// staggered.
    /// </summary>
    public void Splashes_Init()
    {
        tSplashes = new SSCVisual.TSplash[12];
        for (int i = 0; i < 12; i++)
        {
            tSplashes[i].iCount = UnityEngine.Random.Range(13, 45);
            tSplashes[i].pQ = new TQuadEle();
            pBatch.Quad_Create(tSplashes[i].pQ, 1);
            pBatch.SetQuadUVCrop(tSplashes[i].pQ, 0, pSpritePage.GetElement(18), 0f, 0f, 1f, 1f);
            pBatch.SetQuadEleAlpha(tSplashes[i].pQ, 0, 168, 1);
        }
    }

    /// <summary>
    /// Reuses the splash slots round-robin, wrapping iSplashReuse from 11 to 0, so the 13th call
    /// overwrites the first slot used. The z argument is stored as screen y.
    /// </summary>
    private void SplashAt(float x, float z)
    {
        tSplashes[iSplashReuse].x = x;
        tSplashes[iSplashReuse].y = z;
        tSplashes[iSplashReuse].iCount = 11;
        iSplashReuse++;
        if (iSplashReuse == 12)
        {
            iSplashReuse = 0;
        }
    }

    /// <summary>
    /// A splash respawns near the camera at a count of 13 or -1, with its counter set to 11. While
    /// below 12 it draws element 24 - iCount/2: count 10 shows element 19 once, then elements 20 to
    /// 24 show for two calls each.
    /// </summary>
    private void Splashes_Render()
    {
        for (int i = 0; i < 12; i++)
        {
            tSplashes[i].iCount--;
            if (tSplashes[i].iCount == 13 || tSplashes[i].iCount == -1)
            {
                tSplashes[i].x = cam.transform.position.x + UnityEngine.Random.Range(-30f, 30f) * RENDERYARDS(1f);
                tSplashes[i].y = cam.transform.position.y + (float)UnityEngine.Random.Range(-10, 30) * RENDERYARDS(1f);
                tSplashes[i].iCount = 11;
            }
            else if (tSplashes[i].iCount < 12)
            {
                pBatch.SetQuad(tSplashes[i].pQ, new Vector3(tSplashes[i].x, tSplashes[i].y, 0f), pSpritePage.GetElement(24 - tSplashes[i].iCount / 2));
                pBatch.Quad_AddToSorted(tSplashes[i].pQ, 0);
            }
        }
    }

    /// <summary>
    /// The one batch holds every quad this class draws, textured with the sprite page in Load.
    /// </summary>
    private QuadBatch pBatch;

    /// <summary>
    /// Static initialisers run in text order, so YARD_SCALE is set before YARDSIZE (22.5) is
    /// computed from it.
    /// </summary>
    private static float YARD_SCALE = 1.44f;

    private static float YARDSIZE = 15.625f * YARD_SCALE;

    private SSCVisual.TSpriteObject[] tSprites;

    public TSpritePage pSpritePage;

    /// <summary>
    /// iSkinBase, iHairBase and iPlayerBase are page element indices where Load appended each
    /// group; animation frame numbers are added to them.
    /// </summary>
    public int iSkinBase;

    public int iHairBase;

    public int iPlayerBase;

    public Replay rep;

    private Camera cam;

    /// <summary>
    /// Replay position in frames. Its fraction sets the interpolation toward the next frame.
    /// </summary>
    public float fProgress;

    private bool bXFlip;

    private bool bZFlip;

    private SSCData.ETeam focusTeam;

    private SSCData.EWeather weather;

    private SSCData.EPitch pitch;

    private TQuadEle goalTs;

    private TQuadEle goalBs;

    private TQuadEle goalT;

    private TQuadEle goalB;

    private float t;

    /// <summary>
    /// fXMulti and fZMulti are +1 or -1, kept in step with bXFlip and bZFlip.
    /// </summary>
    private float fXMulti = 1f;

    private float fZMulti = 1f;

    /// <summary>
    /// Maps draw slot to replay player index. SetFocusTeamEnd fills it and PlayerSwap reorders it.
    /// </summary>
    private int[] PlayerOrder = new int[22];

    /// <summary>
    /// Resting heights per goal column; only indices 0-3 are written.
    /// </summary>
    private float[] fTopGoalDests = new float[100];

    private float[] fBottomGoalDests = new float[100];

    /// <summary>
    /// fAmplitude, t and iGoalAnim carry the net animation between calls. With the initial
    /// amplitude of 1, the first call drops it to about 0.97 and ends state 1.
    /// </summary>
    private float fAmplitude = 1f;

    private int iGoalAnim = 1;

    private SSCVisual.Team[] tTeams = new SSCVisual.Team[2];

    public SSCVisual.TSnow[] tSnow;

    public SSCVisual.TRain[] tRain;

    public SSCVisual.TSplash[] tSplashes;

    public int iSplashReuse;

    /// <summary>
    /// Holds a kit style and five colours, which AddKit uses in index order.
    /// </summary>
    public class Team
    {
        public SSCData.EKit eKitStyle;

        public Color32[] cCols = new Color32[5];
    }

    /// <summary>
    /// iCount sets a drop's life: above 60 it waits, 0-59 it is visible, and at 60 or -1 it
    /// respawns.
    /// </summary>
    public struct TRain
    {
        public float x;

        public float y;

        public int iCount;

        public TQuadEle pQ;
    }

    /// <summary>
    /// Drawing uses tQuad and vPos; iHairOffset is added to the hair element index.
    /// </summary>
    public struct TSpriteObject
    {
        public TQuadEle tQuad;

        public int iFrame;

        public Vector3 vPosKey;

        public Vector3 vPos;

        public int iRot;

        public int iHairOffset;
    }

    /// <summary>
    /// While visible, fAlpha fades from 0 toward 1 and fSize shrinks.
    /// </summary>
    public struct TSnow
    {
        public float x;

        public float y;

        public int iCount;

        public float fAlpha;

        public float fSize;

        public TQuadEle pQ;
    }

    /// <summary>
    /// x and y are screen positions, and iCount counts down the splash animation.
    /// </summary>
    public struct TSplash
    {
        public float x;

        public float y;

        public int iFrame;

        public int iCount;

        public TQuadEle pQ;
    }
}
