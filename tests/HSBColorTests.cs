using UnityEngine;
using Xunit;

// The engine stand-in is global: tests run one at a time
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class HSBColorTests {

	[Theory]
	[InlineData (1f, 0f, 0f)]
	[InlineData (0.2f, 0.9f, 0.1f)]
	[InlineData (0.3f, 0.4f, 1f)]
	[InlineData (0.8f, 0.1f, 0.7f)]
	public void FromColorThenToColorGivesTheColourBack (float r, float g, float b) {
		Color back = HSBColor.ToColor (HSBColor.FromColor (new Color (r, g, b, 0.5f)));
		Assert.Equal (r, back.r, 4);
		Assert.Equal (g, back.g, 4);
		Assert.Equal (b, back.b, 4);
		Assert.Equal (0.5f, back.a, 4);
	}

	[Fact]
	public void LerpTakesTheShortWayAcrossHueZero () {
		HSBColor mid = HSBColor.Lerp (new HSBColor (350f / 360f, 1f, 1f), new HSBColor (30f / 360f, 1f, 1f), 0.5f);
		Assert.Equal (10f / 360f, mid.h, 4);
		Assert.Equal ("H:" + mid.h + " S:1 B:1", mid.ToString ());
	}
}
