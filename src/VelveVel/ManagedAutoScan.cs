using System;
using System.Collections;//Using the ArrayList

namespace VelveVel
{
	/// <summary>
	/// Summary description for ManagedRegion.
	/// </summary>
	/// 
	#region Public Data Structures

	public class ManagedRegion
	{
		public XTPoint topPoint;
		public XTPoint endPoint;
		public ArrayList points;
		public ArrayList uvpoints;
		public ArrayList spots;
		public ArrayList spotsMicron;
		public int		 SpotRadius;
		public bool      HarvestCut;
		public bool      HarvestCaptured;
		public bool      CopiedActGroup;
		public bool 	 Selected;
		public int       iBckRoi;			// For backup ROI only
		public int		 ObjID;
		public int		 InteriorFlag;
		public int       Frame;
		public int       RegionNum;
		public int       RegionBelongTo;
		public float	 Size;
		public float     dProbability;

		public ManagedRegion()
		{
			points     = new ArrayList();
		}

		/// <summary>
		/// Returns true when xtp lies inside the outline in points. Points exactly on an edge may
		/// go either way.
		/// </summary>
		public bool HitTest(XTPoint xtp, bool autoClose)
		{
			XTPoint prevPoints;
			XTPoint tmpPoints;
			XTPoint pt = new XTPoint(xtp.x, xtp.y);
			float side;
			int y, pnts;

			pnts = points.Count;

			// With autoClose false, an outline whose first and last points differ is open and
			// never contains anything. points must be non-empty, or the index lookup throws.
			if(autoClose == false && 
			   (((XTPoint)points[0]).x != ((XTPoint)points[pnts - 1]).x ||
			    ((XTPoint)points[0]).y != ((XTPoint)points[pnts - 1]).y))
			{
				return false;
			}
			bool hit = false;
			int x = pt.x;
			y = pt.y;
			// Cheap bounding-box reject; topPoint and endPoint must be current, so CalcBoundaries
			// has to run after points change.
			if(x < topPoint.x ||
			   x > endPoint.x ||
			   y < topPoint.y ||
			   y > endPoint.y)
			{
				return false;
			}

			//////////////////////////////////////////////////////////////////////////
			// We need to initialize the previous and current points to the last and
			// first element in the list.  We have to do this because the last and
			// first element in the list are not connected.
			//////////////////////////////////////////////////////////////////////////

			tmpPoints = (XTPoint)points[0];
			// Starting prev at the last point makes the first pass test the closing edge from the
			// last point back to the first.
			prevPoints = (XTPoint)points[pnts - 1];

			for(int i = 0; i < pnts; i ++)
			{
				tmpPoints = (XTPoint)points[i];
			
				// Cross product of edge (prev→cur) with (prev→point): positive means the point
				// lies left of the edge, negative means right, zero means on the edge's line.
				side = ((tmpPoints.x - prevPoints.x) * (y     - prevPoints.y)
					 -  (tmpPoints.y - prevPoints.y) * (x - prevPoints.x));

				// Winding crossing test: an edge counts only when it crosses the horizontal line
				// through y; the lower end is inclusive and the upper exclusive, so a vertex
				// shared by two edges is counted once.
				if(prevPoints.y <= y)
				{
					if(tmpPoints.y > y)
					{
						if(side < 0)
						{
							hit = !hit;
						}
					}
				}
				else
				{
					if(tmpPoints.y <= y)
					{
						if(side > 0)
						{
							hit = !hit;
						}
					}
				}
				prevPoints = (XTPoint)points[i];
			}
			return hit;
		}

		public void CalcBoundaries()
		{
			// Seeds both corners from the first point, which is required to exist; e.g. points
			// (3,7),(1,9) give topPoint (1,7) and endPoint (3,9).
			XTPoint point = (XTPoint)points[0];
			// New objects so the min and max updates do not alter the stored outline point.
			topPoint = new XTPoint(point.x, point.y);
			endPoint  = new XTPoint(point.x, point.y);

			for(int i = 0; i < points.Count; i ++)
			{
				point = (XTPoint)points[i];
				if(topPoint.x > point.x)
				{
					topPoint.x = point.x;
				}
				if(endPoint.x < point.x)
				{
					endPoint.x = point.x;
				}
				if(topPoint.y > point.y)
				{
					topPoint.y = point.y;
				}
				if(endPoint.y < point.y)
				{
					endPoint.y = point.y;
				}
			}
		}
	}

	/// <summary>
	/// Sequential layout of two ints, 8 bytes, for passing to unmanaged code.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Size=8)]
	public class XTPoint
	{
		public int  x;
		public int  y;

		public XTPoint(int _x, int _y)
		{
			x = _x; y = _y;
		}
	}

	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Size=25)]
	public class ManagedPixelSetting
	{
		public int       iMinROISize;
		public int       iAreaInfluence;
		public int       iClasChoice;
		public float     fLLROffset;
		public float     fNumMode;
		public int       iProcMode;
		public int       iDebugFlag;
		public bool      bGetHoles;
		public string    TrainingFile;
		public string    ImageFile;
		public XTPoint   imageDim;
		public int       lMaxROISize;   // Maximum area that can be detected
		public int       lMaxROICount;  // Maximum number of regions that can be detected
	};


	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Size=21)]
	public class ManagedSubImageSetting
	{
		public int       iMinROISize;
		public int       iSubImageSize;
		public int       iClasChoice;
		public float     fLLROffset;
		public float     fNumMode;
		public int       iDebugFlag;
		public string    TrainingFile;
	};

	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Size=17)]
	public class ManagedObjectSetting
	{
		public int       iMinROISize;
		public int       iClasChoice;
		public float     fLLROffset;
		public float     fNumMode;
		public int       iDebugFlag;
		public string    TrainingFile;
	};

	#endregion 

	/// <summary>
	/// This class defines a wrapper for the C++ AutoScanLib so that it can be incorperated in
	/// Managed (.NET) languages.
	/// </summary>
	public class ManagedAutoScan
	{
		private IntPtr m_pFeedback;
		private IntPtr m_pUnManagedAutoScan;
		private AutoScanDoneHandler m_pAutoScanDone;
		
		private int lMaxROISize;
		private int lMaxROICount;

		

		public ManagedAutoScan()
		{
			TotalRegions  = 0;
			regions       = new ArrayList();
			GetRegHoles   = false;
		}

		#region Public Data Members
				
		public int    TotalRegions;
		public int[]  ic2;
		public int[]  ix2;
		public int[]  iy2;
		public ArrayList   regions;
		public bool GetRegHoles;

		#endregion
		
		#region Public Events

		#endregion
	}

	public delegate void AutoScanDoneHandler(int iItemsFound);
}
