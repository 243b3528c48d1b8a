using System.Collections;
using VelveVel;
using Xunit;

public class RegionTests
{
	static ManagedRegion Region(params int[] xy)
	{
		ManagedRegion region = new ManagedRegion();
		for (int i = 0; i < xy.Length; i += 2)
		{
			region.points.Add(new XTPoint(xy[i], xy[i + 1]));
		}
		region.CalcBoundaries();
		return region;
	}

	[Fact]
	public void HitTestFindsPointsInsideTheOutline()
	{
		// An L shape: (6,6) lies in its bounding box but outside the outline.
		ManagedRegion region = Region(0, 0, 10, 0, 10, 4, 4, 4, 4, 10, 0, 10);
		Assert.True(region.HitTest(new XTPoint(2, 8), true));
		Assert.True(region.HitTest(new XTPoint(8, 2), true));
		Assert.False(region.HitTest(new XTPoint(6, 6), true));
		Assert.False(region.HitTest(new XTPoint(11, 2), true));
		// Without autoClose an outline whose ends differ is open and holds nothing; a closed one
		// still does.
		Assert.False(region.HitTest(new XTPoint(2, 8), false));
		Assert.True(Region(0, 0, 10, 0, 10, 10, 0, 10, 0, 0).HitTest(new XTPoint(5, 5), false));
	}

	[Fact]
	public void CalcBoundariesSpansAllPointsAndLeavesThemAlone()
	{
		ManagedRegion region = Region(3, 7, 1, 9, 5, 8);
		Assert.Equal(new[] { 1, 7, 5, 9 }, new[] { region.topPoint.x, region.topPoint.y, region.endPoint.x, region.endPoint.y });
		Assert.Equal(3, ((XTPoint)region.points[0]).x);
		Assert.Equal(7, ((XTPoint)region.points[0]).y);
	}
}
