using UnityEngine;
using System.IO;

/// <summary>
/// Growable byte buffer the encoder writes its output into.
/// </summary>
internal class ByteArray
{	
	private MemoryStream stream;
	private BinaryWriter writer;
	public ByteArray(  )
	{
		stream = new MemoryStream();
		writer = new BinaryWriter(stream);
	}
	
	public void writeByte( byte value )
	{
		writer.Write(value);
	}
	
	public byte[] GetAllBytes()
	{
		byte[] ret = new byte[stream.Length];
		stream.Position=0;
		stream.Read(ret , 0, ret.Length);
		return ret;
	}
};
internal class BitmapData
{
	public int height;
	public int width;
	private Color[] pixels;
	public BitmapData( Texture2D texture )
	{
		this.height = texture.height;
		this.width = texture.width;
		pixels = texture.GetPixels();
	}
	
	/// <summary>
	/// Coordinates are clamped to the edge, so reads beyond the image repeat the border pixels.
	/// </summary>
	public Color getPixelColor( int x, int y )
	{
		if( x >= width )
			x = width-1;
		if( y >= height )
			y = height-1;
		if( x < 0 )
			x = 0;
		if( y < 0 )
			y = 0;
		
		// Pixels are stored row by row from GetPixels; (x, y) maps to y*width+x.
		return pixels[y*width+x];
	}
};
/// <summary>
/// A code value together with its bit length.
/// </summary>
internal struct BitString
{
	private int _lenVal;
	private int _valVal;
	public int len { get { return _lenVal; } set { _lenVal = value; } }
	public int val { get { return _valVal; } set { _valVal = value; } }
}
