/*
 * Runs one pixel-level scan and prints every region it returns. The settings are filled in first,
 * then the AutoScanDone handler is attached, and then the scan runs. After the scan, the results
 * are read from scanner.regions. The using block disposes the scanner once printing ends.
 */
using System;
using VelveVel;

// Scans the image args[0] with the training file args[1] at pixel level, holes included, and
// prints the regions that it finds.
class Program
{
	static void Main(string[] args)
	{
		using (ManagedAutoScan scanner = new ManagedAutoScan())
		{
			ManagedPixelSetting setting = new ManagedPixelSetting();
			setting.iMinROISize  = 1;
			setting.bGetHoles    = true;
			setting.ImageFile    = args[0];
			setting.TrainingFile = args[1];
			setting.imageDim     = new XTPoint(0, 0);
			// The handler is attached before ScanPixelLevel, so the count reported by this scan is
			// printed.
			scanner.AutoScanDone += delegate(int iItemsFound) { Console.WriteLine("AutoScanDone: " + iItemsFound + " items"); };
			scanner.ScanPixelLevel(setting);
			foreach (ManagedRegion region in scanner.regions)
			{
				string outline = "";
				foreach (XTPoint point in region.points)
				{
					outline += " (" + point.x + "," + point.y + ")";
				}
				// This takes the integer midpoint of the bounding box, e.g. topPoint (2,1) and
				// endPoint (4,3) give (3,2); HitTest is then asked with autoClose set.
				XTPoint centre = new XTPoint((region.topPoint.x + region.endPoint.x) / 2, (region.topPoint.y + region.endPoint.y) / 2);
				Console.WriteLine("RegionNum " + region.RegionNum + ", InteriorFlag " + region.InteriorFlag + ", RegionBelongTo " + region.RegionBelongTo
					+ ", Size " + region.Size + ", outline" + outline + ", centre inside: " + region.HitTest(centre, true));
			}
		}
	}
}
