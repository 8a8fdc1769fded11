using UnityEngine;
using System;
using System.IO;
using System.Linq;
using System.Threading;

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
	public int len { get; set; }
	public int val { get; set; }
}

/// <summary>
/// Baseline JPEG encoder: JFIF header, 8x8 DCT, the standard quantisation tables scaled by the
/// quality (1-100), the standard Huffman tables, three components at full resolution. The pixels are
/// read on the caller's thread and encoded on a worker thread; isDone is true once GetBytes has the file.
/// </summary>
public class JPGEncoder
{
	// ZigZag[i] is the row-major index in an 8x8 block of the i-th coefficient in zigzag order.
	private static readonly int[] ZigZag = new int[64];
	// Cosines[u * 8 + x] = C(u) / 2 * cos((2x + 1) u pi / 16), so a block's DCT is two passes over it.
	private static readonly float[] Cosines = new float[64];

	private static readonly int[] LuminanceQuant = {
		16, 11, 10, 16, 24, 40, 51, 61, 12, 12, 14, 19, 26, 58, 60, 55,
		14, 13, 16, 24, 40, 57, 69, 56, 14, 17, 22, 29, 51, 87, 80, 62,
		18, 22, 37, 56, 68, 109, 103, 77, 24, 35, 55, 64, 81, 104, 113, 92,
		49, 64, 78, 87, 103, 121, 120, 101, 72, 92, 95, 98, 112, 100, 103, 99 };
	private static readonly int[] ChrominanceQuant = {
		17, 18, 24, 47, 99, 99, 99, 99, 18, 21, 26, 66, 99, 99, 99, 99,
		24, 26, 56, 99, 99, 99, 99, 99, 47, 66, 99, 99, 99, 99, 99, 99,
		99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99,
		99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99 };

	// The four standard Huffman tables, in the order luminance DC, AC, chrominance DC, AC: their ids,
	// the number of codes of each length from 1 to 16, and their symbols.
	private static readonly int[] HuffmanIds = { 0x00, 0x10, 0x01, 0x11 };
	private static readonly int[][] HuffmanCounts = {
		new[] { 0, 1, 5, 1, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0, 0, 0 },
		new[] { 0, 2, 1, 3, 3, 2, 4, 3, 5, 5, 4, 4, 0, 0, 1, 0x7d },
		new[] { 0, 3, 1, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0 },
		new[] { 0, 2, 1, 2, 4, 4, 3, 4, 7, 5, 4, 4, 0, 1, 2, 0x77 } };
	private static readonly int[][] HuffmanValues = {
		Enumerable.Range(0, 12).ToArray(),
		acValues(0x01, 0x02, 0x03, 0x00, 0x04, 0x11, 0x05, 0x12, 0x21, 0x31, 0x41, 0x06, 0x13, 0x51, 0x61, 0x07,
			0x22, 0x71, 0x14, 0x32, 0x81, 0x91, 0xa1, 0x08, 0x23, 0x42, 0xb1, 0xc1, 0x15, 0x52, 0xd1, 0xf0,
			0x24, 0x33, 0x62, 0x72, 0x82, 0x09, 0x0a, 0x16),
		Enumerable.Range(0, 12).ToArray(),
		acValues(0x00, 0x01, 0x02, 0x03, 0x11, 0x04, 0x05, 0x21, 0x31, 0x06, 0x12, 0x41, 0x51, 0x07, 0x61, 0x71,
			0x13, 0x22, 0x32, 0x81, 0x08, 0x14, 0x42, 0x91, 0xa1, 0xb1, 0xc1, 0x09, 0x23, 0x33, 0x52, 0xf0,
			0x15, 0x62, 0x72, 0xd1, 0x0a, 0x16, 0x24, 0x34, 0xe1, 0x25, 0xf1) };
	private static readonly BitString[][] HuffmanCodes = Enumerable.Range(0, 4).Select(i => huffmanCodes(HuffmanCounts[i], HuffmanValues[i])).ToArray();

	private readonly ByteArray _byteout = new ByteArray();
	private readonly BitmapData _image;
	private readonly int[][] _quant;
	private int _bytenew;
	private int _bytepos = 7;
	private volatile bool _isDone;

	static JPGEncoder()
	{
		for (int sum = 0, n = 0; sum < 15; sum++) {
			for (int k = 0; k < 8; k++) {
				// Odd diagonals run down to the left, even ones up to the right.
				int row = sum % 2 == 1 ? k : sum - k;
				int col = sum - row;
				if (row >= 0 && row < 8 && col >= 0 && col < 8)
					ZigZag[n++] = row * 8 + col;
			}
		}
		for (int u = 0; u < 8; u++)
			for (int x = 0; x < 8; x++)
				Cosines[u * 8 + x] = (float)((u == 0 ? Math.Sqrt(0.5) : 1.0) / 2 * Math.Cos((2 * x + 1) * u * Math.PI / 16));
	}

	public JPGEncoder(Texture2D texture, float quality)
	{
		_image = new BitmapData(texture);
		int q = (int)Math.Max(1f, Math.Min(100f, quality));
		int scale = q < 50 ? 5000 / q : 200 - q * 2;
		_quant = new[] { LuminanceQuant, ChrominanceQuant }.Select(table => table.Select(v => Math.Max(1, Math.Min(255, (v * scale + 50) / 100))).ToArray()).ToArray();
		new Thread(encode) { IsBackground = true }.Start();
	}

	public bool isDone {
		get { return _isDone; }
	}

	public byte[] GetBytes()
	{
		return _byteout.GetAllBytes();
	}

	/// <summary>
	/// The symbols of an AC table: those given first, then every other run/size symbol in ascending order.
	/// </summary>
	private static int[] acValues(params int[] first)
	{
		return first.Concat(Enumerable.Range(0, 256).Where(v => (v & 15) >= 1 && (v & 15) <= 10 && !first.Contains(v))).ToArray();
	}

	private static BitString[] huffmanCodes(int[] counts, int[] values)
	{
		BitString[] codes = new BitString[256];
		int code = 0, k = 0;
		for (int len = 1; len <= 16; len++) {
			for (int i = 0; i < counts[len - 1]; i++)
				codes[values[k++]] = new BitString { len = len, val = code++ };
			code <<= 1;
		}
		return codes;
	}

	private void encode()
	{
		int width = _image.width, height = _image.height;
		write(0xFF, 0xD8);
		writeSegment(0xE0, 'J', 'F', 'I', 'F', 0, 1, 1, 0, 0, 1, 0, 1, 0, 0);
		for (int t = 0; t < 2; t++)
			writeSegment(0xDB, new[] { t }.Concat(ZigZag.Select(n => _quant[t][n])).ToArray());
		writeSegment(0xC0, 8, height >> 8, height, width >> 8, width, 3, 1, 0x11, 0, 2, 0x11, 1, 3, 0x11, 1);
		for (int t = 0; t < 4; t++)
			writeSegment(0xC4, new[] { HuffmanIds[t] }.Concat(HuffmanCounts[t]).Concat(HuffmanValues[t]).ToArray());
		writeSegment(0xDA, 3, 1, 0x00, 2, 0x11, 3, 0x11, 0, 0x3f, 0);

		float[][] blocks = { new float[64], new float[64], new float[64] };
		int[] dc = new int[3];
		for (int y = 0; y < height; y += 8) {
			for (int x = 0; x < width; x += 8) {
				for (int i = 0; i < 64; i++) {
					// A texture's rows start at the bottom, a JPEG's at the top.
					Color c = _image.getPixelColor(x + i % 8, height - 1 - (y + i / 8));
					float r = c.r * 255, g = c.g * 255, b = c.b * 255;
					blocks[0][i] = 0.299f * r + 0.587f * g + 0.114f * b - 128;
					blocks[1][i] = -0.16874f * r - 0.33126f * g + 0.5f * b;
					blocks[2][i] = 0.5f * r - 0.41869f * g - 0.08131f * b;
				}
				for (int component = 0; component < 3; component++)
					dc[component] = processDU(blocks[component], component == 0 ? 0 : 1, dc[component]);
			}
		}
		if (_bytepos < 7)
			writeBits(new BitString { len = _bytepos + 1, val = (1 << (_bytepos + 1)) - 1 });
		write(0xFF, 0xD9);
		_isDone = true;
	}

	/// <summary>
	/// Transforms, quantises and writes one block with table 0 (luminance) or 1 (chrominance);
	/// returns its DC value, which the next block of the component is coded against.
	/// </summary>
	private int processDU(float[] block, int table, int dc)
	{
		float[] rows = new float[64];
		for (int y = 0; y < 8; y++)
			for (int u = 0; u < 8; u++)
				for (int x = 0; x < 8; x++)
					rows[y * 8 + u] += block[y * 8 + x] * Cosines[u * 8 + x];
		int[] du = new int[64];
		for (int i = 0; i < 64; i++) {
			int n = ZigZag[i];
			float sum = 0;
			for (int y = 0; y < 8; y++)
				sum += Cosines[n / 8 * 8 + y] * rows[y * 8 + n % 8];
			du[i] = (int)Math.Round(sum / _quant[table][n]);
		}

		BitString[] acCodes = HuffmanCodes[table * 2 + 1];
		writeCoded(HuffmanCodes[table * 2], 0, du[0] - dc);
		int end = 63;
		while (end > 0 && du[end] == 0)
			end--;
		for (int i = 1, run = 0; i <= end; i++, run++) {
			if (du[i] == 0)
				continue;
			for (; run > 15; run -= 16)
				writeCoded(acCodes, 15, 0);
			writeCoded(acCodes, run, du[i]);
			run = -1;
		}
		if (end < 63)
			writeCoded(acCodes, 0, 0);
		return du[0];
	}

	/// <summary>
	/// Writes the code of (zero run, size of the value), then the value's bits; a negative value is
	/// written as its one's complement.
	/// </summary>
	private void writeCoded(BitString[] codes, int run, int value)
	{
		int len = 0;
		while (Math.Abs(value) >> len != 0)
			len++;
		writeBits(codes[(run << 4) + len]);
		if (len > 0)
			writeBits(new BitString { len = len, val = value < 0 ? value + (1 << len) - 1 : value });
	}

	private void writeBits(BitString bits)
	{
		for (int i = bits.len - 1; i >= 0; i--) {
			if ((bits.val & (1 << i)) != 0)
				_bytenew |= 1 << _bytepos;
			if (--_bytepos < 0) {
				write(_bytenew);
				// A 0xFF in the entropy-coded data is followed by a zero byte, so it is not read as a marker.
				if (_bytenew == 0xFF)
					write(0);
				_bytenew = 0;
				_bytepos = 7;
			}
		}
	}

	private void writeSegment(int marker, params int[] data)
	{
		write(0xFF, marker, (data.Length + 2) >> 8, data.Length + 2);
		write(data);
	}

	private void write(params int[] bytes)
	{
		foreach (int b in bytes)
			_byteout.writeByte((byte)b);
	}
}
