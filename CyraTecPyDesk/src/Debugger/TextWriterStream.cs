using System;
using System.IO;
using System.Text;

namespace CyraTec.PyDesk.Debugger
{
	/// <summary>
	/// A write-only stream that decodes the bytes the runtime prints and writes them to a
	/// TextWriter.
	/// </summary>
	class TextWriterStream : Stream
	{
		TextWriter _writer;
		Decoder _decoder;

		public TextWriterStream(TextWriter writer, Encoding encoding)
		{
			_writer = writer;
			_decoder = encoding.GetDecoder();
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			char[] chars = new char[_decoder.GetCharCount(buffer, offset, count)];
			_decoder.GetChars(buffer, offset, count, chars, 0);
			// ReportOutput reads the text on another thread under the same lock.
			lock (_writer)
				_writer.Write(chars);
		}

		public override void Flush() { _writer.Flush(); }

		public override bool CanRead { get { return false; } }
		public override bool CanSeek { get { return false; } }
		public override bool CanWrite { get { return true; } }
		public override long Length { get { throw new NotSupportedException(); } }
		public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
		public override int Read(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
		public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
		public override void SetLength(long value) { throw new NotSupportedException(); }
	}
}
