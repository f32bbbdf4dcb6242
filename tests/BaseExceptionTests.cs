/*
 * Tests BaseException through two derived types: PlainException forwards each constructor
 * unchanged, and DetailedException adds one field that it writes and reads under the key "Detail".
 * RoundTrip serializes an exception with BinaryFormatter into a memory stream, rewinds it and
 * deserializes a copy, and AssertSameValues compares the message and the five display values of
 * original and copy. Other tests expect the base defaults on fresh exceptions, an
 * ArgumentNullException naming "info" when GetObjectData is given null, and a
 * SerializationException when the deserialization constructor gets data written only by
 * System.Exception.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

namespace Torlalor.InformationProducts.Common.Exceptions.Tests
{
	/// <summary>
	/// A custom exception that only passes its arguments on to the base class.
	/// </summary>
	[Serializable]
	public class PlainException : BaseException
	{
		public PlainException() { }
		public PlainException( Exception innerException ) : base( innerException ) { }
		public PlainException( string message ) : base( message ) { }
		public PlainException( string message, Exception innerException ) : base( message, innerException ) { }
		/// <summary>
		/// Public, unlike DetailedException's, because the last test calls this deserialization
		/// constructor directly rather than through a formatter.
		/// </summary>
		public PlainException( SerializationInfo info, StreamingContext context ) : base( info, context ) { }
	}

	/// <summary>
	/// A custom exception that carries a value of its own across serialization.
	/// </summary>
	[Serializable]
	public class DetailedException : BaseException
	{
		private string m_Detail;

		public DetailedException( string message, string detail ) : base( message )
		{
			m_Detail = detail;
		}

		/// <summary>
		/// Runs after the base constructor has restored the inherited values; the "Detail" key must
		/// match the one written in GetObjectData.
		/// </summary>
		protected DetailedException( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
			m_Detail = info.GetString( "Detail" );
		}

		public string Detail
		{
			get
			{
				return m_Detail;
			}
		}

		protected override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// Stores the inherited values first, so that one SerializationInfo carries both them
			// and Detail for the deserialization constructor to read back.
			base.GetObjectData( info, context );
			info.AddValue( "Detail", m_Detail );
		}
	}

	public class BaseExceptionTests
	{
		private const string DefaultMessage = "This string should never be visible.  Please report this immediately so that the code can be written properly.";

		private static T RoundTrip<T>( T exception )
		{
			BinaryFormatter formatter = new BinaryFormatter();
			using( MemoryStream stream = new MemoryStream() )
			{
				formatter.Serialize( stream, exception );
				// Serialize leaves the position at the end of the stream, so without the rewind
				// Deserialize would start with no data to read.
				stream.Position = 0;
				return (T)formatter.Deserialize( stream );
			}
		}

		private static void AssertSameValues( BaseException expected, BaseException actual )
		{
			Assert.Equal( expected.Message, actual.Message );
			Assert.Equal( expected.ErrorId, actual.ErrorId );
			Assert.Equal( expected.TitleId, actual.TitleId );
			Assert.Equal( expected.HeadingId, actual.HeadingId );
			Assert.Equal( expected.ImageId, actual.ImageId );
			Assert.Equal( expected.SuggestionId, actual.SuggestionId );
		}

		[Fact]
		public void RaisedExceptionHoldsMessageInnerExceptionAndDefaults()
		{
			Exception inner = new InvalidOperationException( "inner" );
			Action raise = () => { throw new PlainException( "message", inner ); };
			PlainException caught = Assert.Throws<PlainException>( raise );

			Assert.Equal( "message", caught.Message );
			Assert.Same( inner, caught.InnerException );
			// With no setters called, the test expects the base defaults: ErrorId 1, an empty
			// ImageId and fixed strings for the other display values.
			Assert.Equal( 1, caught.ErrorId );
			Assert.Equal( DefaultMessage, caught.TitleId );
			Assert.Equal( "Base class exception.", caught.HeadingId );
			Assert.Equal( String.Empty, caught.ImageId );
			Assert.Equal( "Fire the coder.", caught.SuggestionId );

			Assert.Equal( DefaultMessage, new PlainException().Message );
			Assert.Null( new PlainException().InnerException );
			Assert.Equal( DefaultMessage, new PlainException( inner ).Message );
			Assert.Same( inner, new PlainException( inner ).InnerException );
			Assert.Equal( "message", new PlainException( "message" ).Message );
			Assert.Null( new PlainException( "message" ).InnerException );
		}

		[Fact]
		public void FormatterRoundTripKeepsMessageAndDisplayValues()
		{
			PlainException original = new PlainException( "message" );
			original.ErrorId = 42;
			original.TitleId = "title";
			original.HeadingId = "heading";
			original.ImageId = "image";
			original.SuggestionId = "suggestion";

			AssertSameValues( original, RoundTrip( original ) );
		}

		[Fact]
		public void DerivedValueTravelsWithTheBaseValues()
		{
			DetailedException original = new DetailedException( "message", "detail" );

			DetailedException copy = RoundTrip( original );

			Assert.Equal( "detail", copy.Detail );
			AssertSameValues( original, copy );
		}

		[Fact]
		public void GetObjectDataWithNullInfoThrows()
		{
			ISerializable exception = new PlainException();

			// The cast to ISerializable reaches GetObjectData through the interface, and the test
			// also requires the exception's ParamName to be "info".
			ArgumentNullException error = Assert.Throws<ArgumentNullException>( () => exception.GetObjectData( null, new StreamingContext() ) );
			Assert.Equal( "info", error.ParamName );
		}

		[Fact]
		public void DataWithoutTheDisplayValuesCannotBeRead()
		{
			SerializationInfo info = new SerializationInfo( typeof( PlainException ), new FormatterConverter() );
			// Only System.Exception's own entries are written, so the display-value entries are
			// absent, and the test expects the PlainException constructor to throw when reading
			// them.
			new Exception( "message" ).GetObjectData( info, new StreamingContext() );

			Assert.Throws<SerializationException>( () => new PlainException( info, new StreamingContext() ) );
		}
	}
}
