using System.IO;
using UnityEngine;

public class TSpritePage
{
	// Load pages from meshlets
	public static TSpritePage Load(string sFilename, int iOverrideCapacity)
	{
		// The header asset holds an int that is skipped and the element count. Each element then
		// has four Int16 corners, four floats, 16 skipped bytes and a UInt32 name hash.
		string sHeaderName = sFilename + "/test";
		BinaryReader brMeshlets = new BinaryReader(new MemoryStream((Resources.Load(sHeaderName) as TextAsset).bytes));	
		brMeshlets.ReadInt32(); // skip iTotal	
		int iCount = brMeshlets.ReadInt32();
		int iCapacity = iCount;
		// A nonzero override only sizes the array, which leaves spare slots for LoadTo. It must be
		// at least iCount, or the loop below runs past the array.
		if(iOverrideCapacity != 0) {
			iCapacity = iOverrideCapacity;
		}
		TSpritePage spPage = new TSpritePage(iCapacity);
		
		string sImageName = sFilename + "/Image";
		spPage.tex = (Texture2D)Resources.Load(sImageName);	
		// Stored V values are scaled by 1024 over the texture height and then flipped. For a
		// height of 2048, fAO is 0.5, so a stored 0.25 becomes 1 - 0.125 = 0.875.
		float fAO = 1024.0f/(float)(spPage.tex.height);
		
		for (int i=0; i<iCount; i++)
		{
			SpritePageElement spele = spPage.pEles[i];
			spele.iTLX = brMeshlets.ReadInt16();
			spele.iTLY = brMeshlets.ReadInt16();
			spele.iBRX = brMeshlets.ReadInt16();
			spele.iBRY = brMeshlets.ReadInt16();
			spele.fU0 = brMeshlets.ReadSingle();
			spele.fU1 = brMeshlets.ReadSingle();
			spele.fV0 = 1.0f - brMeshlets.ReadSingle() * fAO;
			spele.fV1 = 1.0f - brMeshlets.ReadSingle() * fAO;			
			for (int j=0; j<16; j++)
			{
				brMeshlets.ReadByte(); // these are old 2d control points
			}			
			spele.uNameHash = brMeshlets.ReadUInt32();
		}
		spPage.iElementCount = iCount;
		return spPage;
	}
	
	/// <summary>
	/// Every slot gets a fresh element so that Load and LoadTo can write fields without null
	/// checks.
	/// </summary>
	public TSpritePage(int Capacity)
	{
		pEles = new SpritePageElement[Capacity];
		for (int i=0; i<Capacity; i++)
		{
			pEles[i] = new SpritePageElement();
		}
	}
   
    public SpritePageElement GetElement(int i)
    {
        return pEles[i];
    }
    
	/// <summary>
	/// Copies cs, stored as rows of tex.width pixels, into the texture. It then reads another
	/// header into slots from iEleBase and returns the count, which a caller can add to iEleBase.
	/// </summary>
	public int LoadTo(string name, int iEleBase, float fYOffset, Color32[] cs, int height)
	{
		string sHeaderName = name + "/test";
		
		Color32[] cdest = tex.GetPixels32();
		
		// A block that fits below fYOffset is copied whole. Its first row lands at row tex.height
		// - fYOffset - height of the pixel array.
		if (height<tex.height-fYOffset)
		{
			//copy straight onto texture at this y-offset
			int ydest = tex.height-(int)fYOffset-height;
	        for (int y=0; y<height; y++)
	        {
	        	for (int x=0; x<tex.width; x++) {
	        		cdest[(y+ydest)*tex.width+x] = cs[y*tex.width+x];
	        	}

	        }
		} else // sprite is taller than remaining space, just fill	
		{
			// The excess oldheight rows are skipped. For height 300, tex.height 1024 and fYOffset
			// 800, oldheight is 76 and 224 rows land from row 0.
			int oldheight = height-(tex.height-(int)fYOffset);
	        for (int y=0; y<height-oldheight; y++)
	        {
	        	for (int x=0; x<tex.width; x++) {
	        		cdest[(y)*tex.width+x] = cs[(y+oldheight)*tex.width+x];	        	
	        	}
	        }
		}
		tex.SetPixels32(cdest);
		// Apply sends the edited pixels to the GPU texture.
		tex.Apply();	
		
		BinaryReader brMeshlets = new BinaryReader(new MemoryStream((Resources.Load(sHeaderName) as TextAsset).bytes));	
		brMeshlets.ReadInt32(); // skip iTotal	
		int iCount = brMeshlets.ReadInt32();
						
		float fAO = 1024.0f/(float)(tex.height);
		// This is one pixel in V, so each element's V drops by fYOffset pixels to match the copy
		// above.
		float fU0 = 1.0f/(float)(tex.height);
		for (int i=0; i<iCount; i++)
		{
			// iEleBase + iCount must stay within the constructor's capacity. iElementCount is not
			// changed here.
			SpritePageElement spele = pEles[i+iEleBase];
			spele.iTLX = brMeshlets.ReadInt16();
			spele.iTLY = brMeshlets.ReadInt16();
			spele.iBRX = brMeshlets.ReadInt16();
			spele.iBRY = brMeshlets.ReadInt16();
			spele.fU0 = brMeshlets.ReadSingle();
			spele.fU1 = brMeshlets.ReadSingle();
			spele.fV0 = 1.0f - brMeshlets.ReadSingle() * fAO;
			spele.fV1 = 1.0f - brMeshlets.ReadSingle() * fAO;
			
			for (int j=0; j<16; j++)
			{
				brMeshlets.ReadByte(); // these are old 2d control points										
			}
			spele.uNameHash = brMeshlets.ReadUInt32();
			
			// adjust elements for this y-offset in the page
			spele.fV0 = spele.fV0 - fYOffset * fU0;
    		spele.fV1 = spele.fV1 - fYOffset * fU0;		
		}
				
		return iCount;
	}
	
	public Texture2D tex;
	SpritePageElement[] pEles;
	
	public int iElementCount;
}
