#pragma warning disable CS0162
namespace DentedPixel {
	/// <summary>
	/// A simple fallback class for API documentation/IntelliSense. This should not be used.
	/// Generate the proper files by going to Tools / Lean Tween / Generate Necessary Files
	/// </summary>
	public class LeanDummy {

	}

}
#pragma warning restore CS0162
