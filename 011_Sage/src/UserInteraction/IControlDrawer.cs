using System.Drawing;

namespace Sage.UserInteraction
{
	//This is what actually draws the control. Since we can't pass the context of this up through javascript nor when talking to c++ we encapsulate it in the controlDrawer class
	public interface IControlDrawer
	{
		/// <summary>
		/// Width and Height give the size the drawer needs, so a caller can size the drawing
		/// surface before it calls DoDraw.
		/// </summary>
		int Width { get; }
		int Height { get; }
		/// <summary>
		/// The Graphics object belongs to the caller and is only valid during this call.
		/// </summary>
		void DoDraw(Graphics g);
		void Refresh();
	}
}
