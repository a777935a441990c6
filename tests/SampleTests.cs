/*
 * Launches the sample scene from the UI extensions package and checks its example scroll views,
 * the animated menu, the cooldown soft mask, pagination and the radial slider. Every test uses the
 * same launch, script lines and Shown lookups as the game tests.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.UI.Extensions.Examples;
using Xunit;

public class SampleTests : SceneTest
{
	[Fact]
	public void Example01FillsItsViewWithTwentyCells()
	{
		Launch(samples: true);
		Example01ScrollView view = Shown<Example01ScrollView>();
		Assert.Equal(Enumerable.Range(0, 20).Select(i => $"Cell {i}"), view.cells.Select(cell => cell.Data.Message));
		ScrollPositionController controller = view.GetComponent<ScrollPositionController>();
		Assert.Equal(20, controller.DataCount);
		controller.JumpToIndex(5);
		// After jumping to index 5, cell 7 lies two units away, at y -2.
		Assert.Equal(-2, view.cells[7].transform.localPosition.y);
	}

	[Fact]
	public void APressedCellBecomesTheSelection()
	{
		Launch(samples: true);
		// Selecting a cell in two separate views marks only that cell in each; cell 0 of the
		// second view keeps its plain label.
		Run("click Cell 3", "click Card 7");
		Assert.Equal("Cell 3 (selected)", Engine.Shown<Example02ScrollViewCell>()[3].GetComponentInChildren<Text>().text);
		Assert.Equal("Cell 7 (selected)", Engine.Shown<Example03ScrollViewCell>()[7].GetComponentInChildren<Text>().text);
		Assert.Equal("Cell 0", Engine.Shown<Example03ScrollViewCell>()[0].GetComponentInChildren<Text>().text);
	}

	[Fact]
	public void TheMagicButtonShowsTheAwesomeMenuAndHideClosesIt()
	{
		Launch(samples: true);
		Run("click Magic");
		Assert.Equal("RGBA(64, 98, 17, 255)", Shown<Image>("Background").color.ToString());
		Assert.Equal("This menu is 50.00 % awesome", Shown<Text>("Title").text);
		Run("click Hide");
		Assert.False(IsShown("Awesome Menu"));
	}

	[Fact]
	public void TheSoftMaskFollowsTheCooldown()
	{
		Launch(samples: true);
		Run("click Cooldown", "wait 1.5");
		// Halfway through the cooldown the mask cutoff is near 0.5; by 3.5 seconds it has reached
		// 1.
		Assert.Equal(0.5f, Shown<SoftMaskScript>().CutOff, 2);
		Run("wait 2");
		Assert.Equal(1, Shown<SoftMaskScript>().CutOff);
		// A mask loaded without a cooldown button logs an error and does not run.
		Engine.Load(() => new GameObject("Mask").Add<SoftMaskScript>().gameObject.Add<CooldownEffect_SAUIM>());
		Run("wait 0.02");
		Assert.Contains("Error: Missing Cooldown Button assignment", Printed());
	}

	[Fact]
	public void APaginationClickJumpsToItsPage()
	{
		Launch(samples: true);
		Run("click Dot 2");
		Assert.Equal(2, Shown<HorizontalScrollSnap>().CurrentPage);
		// With its scroll snap reference cleared, a dot click leaves the page unchanged.
		Shown<PaginationScript>().hss = null;
		Run("click Dot 0");
		Assert.Equal(2, Shown<HorizontalScrollSnap>().CurrentPage);
	}

	[Fact]
	public void TheInputSetsTheRadialSlidersValueOrAngle()
	{
		Launch(samples: true);
		RadialSlider slider = Shown<RadialSlider>();
		Run("type 0.25", "click SetValue");
		// A value of 0.25 maps to an angle of 0.25 × 360 = 90; in reverse, 180 degrees gives 0.5,
		// and text that is not a number gives 0.
		Assert.Equal(90, slider.Angle);
		Run("type 180", "click SetAngle");
		Assert.Equal(0.5f, slider.Value);
		Run("type abc", "click SetAngle");
		Assert.Equal(0, slider.Value);
	}
}
