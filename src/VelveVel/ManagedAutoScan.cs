using System;
using System.Collections;//Using the ArrayList
using System.Runtime.InteropServices;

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
	public unsafe class ManagedAutoScan : IDisposable
	{
		private IntPtr m_pFeedback;
		private IntPtr m_pUnManagedAutoScan;
		internal AutoScanDoneHandler m_pAutoScanDone;
		
		private int lMaxROISize;
		private int lMaxROICount;

		

		public ManagedAutoScan()
		{
			TotalRegions  = 0;
			regions       = new ArrayList();
			GetRegHoles   = false;
			m_pFeedback   = (IntPtr)Module.ConstructFeedback((Feedback*)Module.@new((uint)sizeof(Feedback)), this);
			m_pUnManagedAutoScan = (IntPtr)Module.ConstructScanner((CUnmanagedAutoScan*)Module.@new((uint)sizeof(CUnmanagedAutoScan)), (CUnmanagedAutoScan.CFeedback*)m_pFeedback);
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

		/// <summary>
		/// Raised at the end of each scan with the number of items that it found.
		/// </summary>
		public event AutoScanDoneHandler AutoScanDone
		{
			add    { m_pAutoScanDone += value; }
			remove { m_pAutoScanDone -= value; }
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Finds the regions of setting.ImageFile, which becomes the current image; with
		/// setting.bGetHoles or GetRegHoles each region is followed by its holes. The limits in
		/// setting are kept for ScanObject and ScanSubImage.
		/// </summary>
		public void ScanPixelLevel(ManagedPixelSetting setting)
		{
			tagPixelLevel tag;
			byte* t = (byte*)&tag;
			std.item_list items;
			sbyte* err = null;
			bool found;
			lMaxROISize  = setting.lMaxROISize;
			lMaxROICount = setting.lMaxROICount;
			*((int*)t)          = setting.iMinROISize;
			*((int*)(t + 4))    = setting.iAreaInfluence;
			*((int*)(t + 8))    = setting.iClasChoice;
			*((float*)(t + 12)) = setting.fLLROffset;
			*((float*)(t + 16)) = setting.fNumMode;
			*((int*)(t + 20))   = setting.iProcMode;
			*((int*)(t + 24))   = setting.iDebugFlag;
			*(t + 28)           = (byte)(setting.bGetHoles || GetRegHoles ? 1 : 0);
			ConstructString((std.basic_string*)(t + 32), setting.TrainingFile);
			ConstructString((std.basic_string*)(t + 60), setting.ImageFile);
			*((int*)(t + 88))   = setting.imageDim.x;
			*((int*)(t + 92))   = setting.imageDim.y;
			Module.ConstructList(&items);
			int* ix = NewRaw();
			int* iy = NewRaw();
			if (lMaxROISize == 0 && lMaxROICount == 0)
			{
				found = Module.ScanPixelLevel((CUnmanagedAutoScan*)m_pUnManagedAutoScan, tag, &err, &items);
			}
			else
			{
				found = Module.ScanPixelLevel((CUnmanagedAutoScan*)m_pUnManagedAutoScan, tag, &err, &items, ix, iy, lMaxROISize, lMaxROICount);
			}
			Module.DestroyString((std.basic_string*)(t + 32));
			Module.DestroyString((std.basic_string*)(t + 60));
			ix2 = TakeRaw(ix);
			iy2 = TakeRaw(iy);
			TakeItems(found, err, &items);
		}

		/// <summary>
		/// Finds the regions of the current image, without holes, within the limits that
		/// ScanPixelLevel kept.
		/// </summary>
		public void ScanObject(ManagedObjectSetting setting)
		{
			tagObject tag;
			byte* t = (byte*)&tag;
			std.item_list items;
			sbyte* err = null;
			*((int*)t)          = setting.iMinROISize;
			*((int*)(t + 4))    = setting.iClasChoice;
			*((float*)(t + 8))  = setting.fLLROffset;
			*((float*)(t + 12)) = setting.fNumMode;
			*((int*)(t + 16))   = setting.iDebugFlag;
			ConstructString((std.basic_string*)(t + 20), setting.TrainingFile);
			Module.ConstructList(&items);
			int* ix = NewRaw();
			int* iy = NewRaw();
			bool found = Module.ScanObject((CUnmanagedAutoScan*)m_pUnManagedAutoScan, tag, &err, &items, ix, iy, lMaxROISize, lMaxROICount);
			Module.DestroyString((std.basic_string*)(t + 20));
			ix2 = TakeRaw(ix);
			iy2 = TakeRaw(iy);
			TakeItems(found, err, &items);
		}

		/// <summary>
		/// Cuts the current image into squares of setting.iSubImageSize and makes a region of
		/// each square with enough target pixels, within the limits that ScanPixelLevel kept;
		/// ic2, ix2 and iy2 get the class, left and top of the first ones.
		/// </summary>
		public void ScanSubImage(ManagedSubImageSetting setting)
		{
			tagSubImage tag;
			byte* t = (byte*)&tag;
			std.item_list items;
			sbyte* err = null;
			*((int*)t)          = setting.iMinROISize;
			*((int*)(t + 4))    = setting.iSubImageSize;
			*((int*)(t + 8))    = setting.iClasChoice;
			*((float*)(t + 12)) = setting.fLLROffset;
			*((float*)(t + 16)) = setting.fNumMode;
			*((int*)(t + 20))   = setting.iDebugFlag;
			ConstructString((std.basic_string*)(t + 24), setting.TrainingFile);
			Module.ConstructList(&items);
			int* ic = NewRaw();
			int* ix = NewRaw();
			int* iy = NewRaw();
			bool found = Module.ScanSubImage((CUnmanagedAutoScan*)m_pUnManagedAutoScan, tag, &err, &items, ic, ix, iy, lMaxROICount, lMaxROISize, lMaxROICount);
			Module.DestroyString((std.basic_string*)(t + 24));
			ic2 = TakeRaw(ic);
			ix2 = TakeRaw(ix);
			iy2 = TakeRaw(iy);
			TakeItems(found, err, &items);
		}

		/// <summary>
		/// Finds the regions of the image at path, which becomes the current image.
		/// </summary>
		public void ScanByPath(string path)
		{
			ScanFile(path, false);
		}

		/// <summary>
		/// Finds the regions of the image called name in the folder of the current image.
		/// </summary>
		public void ScanByName(string name)
		{
			ScanFile(name, true);
		}

		/// <summary>
		/// Scans imageFile, which becomes the current image, with trainingFiles; regions stay as
		/// they are, and the number found arrives through AutoScanDone.
		/// </summary>
		public void Scan(string imageFile, string[] trainingFiles)
		{
			sbyte* err = null;
			bool found;
			IntPtr image = Marshal.StringToHGlobalAnsi(imageFile);
			IntPtr[] files = new IntPtr[trainingFiles.Length];
			for (int i = 0; i < files.Length; i ++)
			{
				files[i] = Marshal.StringToHGlobalAnsi(trainingFiles[i]);
			}
			fixed (IntPtr* t = files)
			{
				found = Module.Scan((CUnmanagedAutoScan*)m_pUnManagedAutoScan, (sbyte*)image, (sbyte**)t, files.Length, &err);
			}
			Marshal.FreeHGlobal(image);
			foreach (IntPtr t in files)
			{
				Marshal.FreeHGlobal(t);
			}
			if (!found)
			{
				throw new Exception(new string(err));
			}
		}

		/// <summary>
		/// Frees the native scanner and its feedback.
		/// </summary>
		public void Dispose()
		{
			Module.ReleaseScanner((CUnmanagedAutoScan*)m_pUnManagedAutoScan);
			Module.DeleteObject((CUnmanagedAutoScan*)m_pUnManagedAutoScan, 1);
			Module.DeleteObject((Feedback*)m_pFeedback, 1);
		}

		#endregion

		#region Private Methods

		// Builds at p a std::string holding s; Module.DestroyString frees it.
		private static void ConstructString(std.basic_string* p, string s)
		{
			IntPtr t = Marshal.StringToHGlobalAnsi(s);
			Module.ConstructString(p, (sbyte*)t);
			Marshal.FreeHGlobal(t);
		}

		// ScanByName when byName is set, else ScanByPath.
		private void ScanFile(string file, bool byName)
		{
			std.item_list items;
			sbyte* err = null;
			IntPtr t = Marshal.StringToHGlobalAnsi(file);
			Module.ConstructList(&items);
			bool found = byName
				? Module.ScanByName((CUnmanagedAutoScan*)m_pUnManagedAutoScan, (sbyte*)t, &err, &items)
				: Module.ScanByPath((CUnmanagedAutoScan*)m_pUnManagedAutoScan, (sbyte*)t, &err, &items);
			Marshal.FreeHGlobal(t);
			TakeItems(found, err, &items);
		}

		// A native buffer of lMaxROICount ints, or null when no count is kept.
		private int* NewRaw()
		{
			return lMaxROICount > 0 ? (int*)Module.AllocateRaw((uint)(4 * lMaxROICount)) : null;
		}

		// The ints of a buffer from NewRaw, which is freed; null for null.
		private int[] TakeRaw(int* p)
		{
			if (p == null) return null;
			int[] t = new int[lMaxROICount];
			Marshal.Copy((IntPtr)p, t, 0, lMaxROICount);
			Module.FreeRaw(p);
			return t;
		}

		// Rebuilds regions from the items that a scan found, or throws the scan's message; the
		// native list is destroyed either way.
		private void TakeItems(bool found, sbyte* err, std.item_list* items)
		{
			std.item_list_storage._Node* head = (std.item_list_storage._Node*)(*((int*)((byte*)items + 4)));
			if (found)
			{
				regions = new ArrayList();
				for (std.item_list_storage._Node* t = (std.item_list_storage._Node*)(*((int*)Module.NextNode(head))); t != head; t = (std.item_list_storage._Node*)(*((int*)Module.NextNode(t))))
				{
					byte* item = (byte*)Module.NodeValue(t);
					ManagedRegion region  = new ManagedRegion();
					region.Size           = *((int*)item);
					region.Selected       = *(item + 4) != 0;
					region.iBckRoi        = *((int*)(item + 8));
					region.ObjID          = *((int*)(item + 12));
					region.InteriorFlag   = *((int*)(item + 16));
					region.Frame          = *((int*)(item + 20));
					region.RegionNum      = *((int*)(item + 24));
					region.RegionBelongTo = *((int*)(item + 28));
					region.dProbability   = (float)*((double*)(item + 32));
					// The outline: the point list at 40, whose head node pointer is at 44.
					std.point_list_storage._Node* points = (std.point_list_storage._Node*)(*((int*)(item + 44)));
					for (std.point_list_storage._Node* p = (std.point_list_storage._Node*)(*((int*)Module.NextNode(points))); p != points; p = (std.point_list_storage._Node*)(*((int*)Module.NextNode(p))))
					{
						int* point = (int*)Module.NodeValue(p);
						region.points.Add(new XTPoint(point[0], point[1]));
					}
					region.CalcBoundaries();
					regions.Add(region);
				}
				TotalRegions = regions.Count;
			}
			Module.DestroyList(items);
			if (!found)
			{
				throw new Exception(new string(err));
			}
		}

		#endregion
	}

	public delegate void AutoScanDoneHandler(int iItemsFound);
}
