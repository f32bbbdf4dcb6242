using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Torlalor.InformationProducts.Common.Exceptions.Example
{
	/// <summary>
	/// A custom exception that carries the time it was raised beside the base values.
	/// </summary>
	[Serializable]
	public class ExampleException : BaseException
	{
		private DateTime m_RaisedAt = DateTime.UtcNow;

		public ExampleException() { }

		public ExampleException( string message ) : base( message ) { }

		protected ExampleException( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
			m_RaisedAt = info.GetDateTime( "RaisedAt" );
		}

		/// <summary>
		/// Gets the time the exception was raised.
		/// </summary>
		public DateTime RaisedAt
		{
			get
			{
				return m_RaisedAt;
			}
		}

		protected override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData( info, context );
			info.AddValue( "RaisedAt", m_RaisedAt );
		}
	}

	/// <summary>
	/// Raises an ExampleException from the arguments (message, error id, title, heading, image
	/// and suggestion ids, each optional), and prints it before and after a BinaryFormatter round trip.
	/// </summary>
	public static class Program
	{
		public static void Main( string[] args )
		{
			ExampleException caught;
			try
			{
				ExampleException exception = args.Length > 0 ? new ExampleException( args[0] ) : new ExampleException();
				if( args.Length > 1 ) exception.ErrorId = Int32.Parse( args[1] );
				if( args.Length > 2 ) exception.TitleId = args[2];
				if( args.Length > 3 ) exception.HeadingId = args[3];
				if( args.Length > 4 ) exception.ImageId = args[4];
				if( args.Length > 5 ) exception.SuggestionId = args[5];
				throw exception;
			}
			catch( ExampleException e )
			{
				caught = e;
			}
			Print( "Before", caught );

			BinaryFormatter formatter = new BinaryFormatter();
			using( MemoryStream stream = new MemoryStream() )
			{
				formatter.Serialize( stream, caught );
				stream.Position = 0;
				Print( "After", (ExampleException)formatter.Deserialize( stream ) );
			}
		}

		private static void Print( string when, ExampleException exception )
		{
			Console.WriteLine( when + " the round trip:" );
			Console.WriteLine( "  Message:      " + exception.Message );
			Console.WriteLine( "  ErrorId:      " + exception.ErrorId );
			Console.WriteLine( "  TitleId:      " + exception.TitleId );
			Console.WriteLine( "  HeadingId:    " + exception.HeadingId );
			Console.WriteLine( "  ImageId:      " + exception.ImageId );
			Console.WriteLine( "  SuggestionId: " + exception.SuggestionId );
			Console.WriteLine( "  RaisedAt:     " + exception.RaisedAt.ToString( "o" ) );
		}
	}
}
