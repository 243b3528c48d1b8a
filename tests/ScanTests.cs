/*
 * Tests ManagedAutoScan on tiny binary PGM images written into a temporary folder, using an empty
 * training file. Each test instance builds its own folder, training file and scanner. AutoScanDone
 * stores the last reported count in done, and Dispose releases the scanner before deleting the
 * folder. Image turns text rows into pixels, Setting gives shared pixel-level defaults, and
 * Describe flattens regions to strings so a whole result list can be compared at once.
 */
using System;
using System.IO;
using VelveVel;
using Xunit;

public class ScanTests : IDisposable
{
	/// <summary>
	/// A random name gives each test instance its own directory.
	/// </summary>
	readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
	readonly string training;
	readonly ManagedAutoScan scanner = new ManagedAutoScan();
	/// <summary>
	/// -1 means AutoScanDone has not fired; FailedScansThrowTheNativeMessage checks that it stays
	/// so.
	/// </summary>
	int done = -1;

	public ScanTests()
	{
		Directory.CreateDirectory(folder);
		training = Path.Combine(folder, "training.dat");
		// The training file is empty; the failing cases use a missing path instead.
		File.WriteAllText(training, "");
		scanner.AutoScanDone += delegate(int iItemsFound) { done = iItemsFound; };
	}

	public void Dispose()
	{
		scanner.Dispose();
		Directory.Delete(folder, true);
	}

	// A PGM whose '#' pixels are black and whose '+' pixels are grey 140, a target only with an
	// fLLROffset above 12.
	string Image(string name, params string[] rows)
	{
		string path = Path.Combine(folder, name);
		MemoryStream data = new MemoryStream();
		// The width is the first row's length and the height the row count, so RingAndSquare gives
		// "P5\n10 4\n255\n"; all rows must be the same length.
		byte[] header = System.Text.Encoding.ASCII.GetBytes("P5\n" + rows[0].Length + " " + rows.Length + "\n255\n");
		data.Write(header, 0, header.Length);
		foreach (string row in rows)
		{
			foreach (char c in row)
			{
				// Any character other than '#' or '+' becomes white 255.
				data.WriteByte((byte)(c == '#' ? 0 : c == '+' ? 140 : 255));
			}
		}
		File.WriteAllBytes(path, data.ToArray());
		return path;
	}

	// A ring of 8 with a hole of 1, a square of 4 and a pixel too small for iMinROISize 2.
	string RingAndSquare()
	{
		return Image("ring.pgm",
			"#.........",
			"..###..##.",
			"..#.#..##.",
			"..###.....");
	}

	ManagedPixelSetting Setting(string image)
	{
		ManagedPixelSetting setting = new ManagedPixelSetting();
		setting.iMinROISize  = 2;
		setting.ImageFile    = image;
		setting.TrainingFile = training;
		// This matches the 10 by 4 size of RingAndSquare and three.pgm.
		setting.imageDim     = new XTPoint(10, 4);
		return setting;
	}

	static string Describe(ManagedRegion region)
	{
		// For example "1 0 0 8: 2,1 4,1 4,3 2,3" gives RegionNum, InteriorFlag, RegionBelongTo,
		// Size, then the outline points.
		string text = region.RegionNum + " " + region.InteriorFlag + " " + region.RegionBelongTo + " " + region.Size + ":";
		foreach (XTPoint point in region.points)
		{
			text += " " + point.x + "," + point.y;
		}
		return text;
	}

	static string[] Describe(System.Collections.ArrayList regions)
	{
		// regions is an ArrayList, so each element must be cast.
		return Array.ConvertAll(regions.ToArray(), region => Describe((ManagedRegion)region));
	}

	[Fact]
	public void ScanPixelLevelFindsRegionsAndTheirHoles()
	{
		ManagedPixelSetting setting = Setting(RingAndSquare());
		setting.bGetHoles = true;
		scanner.ScanPixelLevel(setting);
		// The ring is region 1 with Size 8, and its one-pixel hole follows it with InteriorFlag 1
		// and RegionBelongTo 1. The square is region 2. The lone pixel at (0,0) is below
		// iMinROISize 2.
		Assert.Equal(new[] { "1 0 0 8: 2,1 4,1 4,3 2,3", "0 1 1 1: 3,2 3,2 3,2 3,2", "2 0 0 4: 7,1 8,1 8,2 7,2" }, Describe(scanner.regions));
		Assert.Equal(3, scanner.TotalRegions);
		Assert.Equal(3, done);
		ManagedRegion ring = (ManagedRegion)scanner.regions[0];
		Assert.Equal(8f / 9, ring.dProbability, 5);
		Assert.Equal(new[] { 2, 1, 4, 3 }, new[] { ring.topPoint.x, ring.topPoint.y, ring.endPoint.x, ring.endPoint.y });
		// With no lMaxROICount set, the centre arrays stay null.
		Assert.Null(scanner.ix2);

		// GetRegHoles asks for holes too; without either there are none.
		setting.bGetHoles = false;
		scanner.GetRegHoles = true;
		scanner.ScanPixelLevel(setting);
		Assert.Equal(3, scanner.TotalRegions);
		scanner.GetRegHoles = false;
		scanner.ScanPixelLevel(setting);
		// Without holes, only the ring and the square remain.
		Assert.Equal(2, scanner.TotalRegions);
	}

	[Fact]
	public void LimitsLeaveRegionsOutAndGiveTheCentres()
	{
		// A 3 by 3 black block of 9 pixels, a 2 by 2 black square, and a grey column of 3 at x 8.
		ManagedPixelSetting setting = Setting(Image("three.pgm",
			"###.......",
			"###..##.+.",
			"###..##.+.",
			"........+."));
		setting.fLLROffset   = 20;
		// A maximum size of 5 leaves out the 9-pixel block.
		setting.lMaxROISize  = 5;
		setting.lMaxROICount = 1;
		scanner.ScanPixelLevel(setting);
		Assert.Equal(new[] { "1 0 0 4: 5,1 6,1 6,2 5,2" }, Describe(scanner.regions));
		// (5,1) is the integer midpoint of box (5,1)-(6,2): (5+6)/2 = 5 and (1+2)/2 = 1.
		Assert.Equal(new[] { 5 }, scanner.ix2);
		Assert.Equal(new[] { 1 }, scanner.iy2);

		// The grey column is a target only through fLLROffset.
		setting.lMaxROICount = 2;
		scanner.ScanPixelLevel(setting);
		Assert.Equal(new[] { 5, 8 }, scanner.ix2);
		setting.fLLROffset = 0;
		scanner.ScanPixelLevel(setting);
		// With an offset of 0 the grey column is no target, so only the square is left.
		Assert.Equal(1, scanner.TotalRegions);
	}

	[Fact]
	public void FailedScansThrowTheNativeMessage()
	{
		string image = RingAndSquare();
		string missing = Path.Combine(folder, "missing.dat");
		ManagedPixelSetting setting = Setting(image);
		setting.TrainingFile = missing;
		Assert.Equal("cannot open training file " + missing, Assert.Throws<Exception>(() => scanner.ScanPixelLevel(setting)).Message);
		setting = Setting(missing);
		Assert.Equal("cannot read image " + missing, Assert.Throws<Exception>(() => scanner.ScanPixelLevel(setting)).Message);
		Assert.Equal("cannot open training file " + missing, Assert.Throws<Exception>(() => scanner.Scan(image, new[] { training, missing })).Message);
		// None of the failed scans raised AutoScanDone.
		Assert.Equal(-1, done);

		ManagedObjectSetting objects = new ManagedObjectSetting();
		objects.TrainingFile = training;
		using (ManagedAutoScan fresh = new ManagedAutoScan())
		{
			// A scanner that has not run ScanPixelLevel has no image.
			Assert.Equal("no image loaded", Assert.Throws<Exception>(() => fresh.ScanObject(objects)).Message);
		}
	}

	[Fact]
	public void ScanObjectKeepsTheLimitsOfScanPixelLevel()
	{
		ManagedPixelSetting setting = Setting(RingAndSquare());
		setting.bGetHoles    = true;
		setting.lMaxROICount = 2;
		scanner.ScanPixelLevel(setting);
		ManagedObjectSetting objects = new ManagedObjectSetting();
		objects.iMinROISize  = 1;
		objects.iClasChoice  = 7;
		objects.TrainingFile = training;
		scanner.ScanObject(objects);
		// With iMinROISize 1 the pixel at (0,0) now counts, and lMaxROICount 2 from the pixel scan
		// still caps the list.
		Assert.Equal(new[] { "1 0 0 1: 0,0 0,0 0,0 0,0", "2 0 0 8: 2,1 4,1 4,3 2,3" }, Describe(scanner.regions));
		Assert.Equal(7, ((ManagedRegion)scanner.regions[0]).ObjID);
		// The ring's centre x is (2+4)/2 = 3.
		Assert.Equal(new[] { 0, 3 }, scanner.ix2);
		Assert.Equal(2, done);
	}

	[Fact]
	public void ScanSubImageMakesRegionsOfSquares()
	{
		ManagedPixelSetting setting = Setting(Image("squares.pgm",
			"##..#",
			"#....",
			"...##",
			"...##"));
		setting.lMaxROICount = 1;
		scanner.ScanPixelLevel(setting);
		ManagedSubImageSetting squares = new ManagedSubImageSetting();
		squares.iMinROISize   = 1;
		squares.iSubImageSize = 2;
		squares.iClasChoice   = 4;
		squares.TrainingFile  = training;
		// Squares are 2 pixels wide, and the first one holds 3 target pixels.
		scanner.ScanSubImage(squares);
		Assert.Equal(new[] { "1 0 0 3: 0,0 1,0 1,1 0,1" }, Describe(scanner.regions));
		Assert.Equal(new[] { 4 }, scanner.ic2);
		Assert.Equal(new[] { 0 }, scanner.ix2);
		Assert.Equal(new[] { 0 }, scanner.iy2);

		// Without a count every square with enough target pixels is a region, clipped at the edge.
		setting.lMaxROICount = 0;
		scanner.ScanPixelLevel(setting);
		squares.iMinROISize = 2;
		scanner.ScanSubImage(squares);
		// The square at x 4 is clipped to one column, and the square at (4,0) has 1 pixel, below
		// 2.
		Assert.Equal(new[] { "1 0 0 3: 0,0 1,0 1,1 0,1", "2 0 0 2: 2,2 3,2 3,3 2,3", "3 0 0 2: 4,2 4,2 4,3 4,3" }, Describe(scanner.regions));
		Assert.Null(scanner.ic2);
	}

	[Fact]
	public void ScanByPathAndByNameFindRegions()
	{
		scanner.ScanByPath(RingAndSquare());
		Assert.Equal(3, scanner.TotalRegions);
		Image("other.pgm", "..#", "..#");
		scanner.ScanByName("other.pgm");
		Assert.Equal(new[] { "1 0 0 2: 2,0 2,0 2,1 2,1" }, Describe(scanner.regions));
		Assert.Equal(1, done);
	}

	[Fact]
	public void ScanCountsThroughAutoScanDoneOnly()
	{
		scanner.Scan(RingAndSquare(), new[] { training, training });
		Assert.Equal(3, done);
		// Scan reports its count only through the event and leaves TotalRegions at 0.
		Assert.Equal(0, scanner.TotalRegions);
	}
}
