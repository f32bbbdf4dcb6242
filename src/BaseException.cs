using System;
using System.Security.Permissions;
using System.Runtime.Serialization;

namespace Torlalor.InformationProducts.Common.Exceptions
{
	/// <summary>
	/// This is the base class that should be used for all of the custom exceptions
	/// </summary>
	[Serializable]
	public abstract class BaseException : Exception, ISerializable
	{
		#region Variables

		/// <summary>
		/// These values are not carried by the base Exception state. They cross a serialization
		/// boundary only because GetObjectData adds them and the serialization constructor reads
		/// them back.
		/// </summary>
		private int m_ErrorId;
		private string m_TitleId;
		private string m_HeadingId;
		private string m_ImageId;
		private string m_SuggestionId;

		/// <summary>
		/// The parameterless constructor and the inner-exception-only constructor use this text as
		/// the exception message.
		/// </summary>
		private const string BaseExceptionMessageString = "This string should never be visible.  Please report this immediately so that the code can be written properly.";
		private const string BaseExceptionHeadingString = "Base class exception.";
		private const string BaseExceptionSuggestionString = "Fire the coder.";

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the error id.
		/// </summary>
		/// <value>The error id.</value>
		public int ErrorId
		{
			get
			{
				return m_ErrorId;
			}
			set
			{
				m_ErrorId = value;
			}
		}

		/// <summary>
		/// Gets or sets the title id.
		/// </summary>
		/// <value>The title id.</value>
		public string TitleId
		{
			get
			{
				return m_TitleId;
			}
			set
			{
				m_TitleId = value;
			}
		}

		/// <summary>
		/// Gets or sets the heading id.
		/// </summary>
		/// <value>The heading id.</value>
		public string HeadingId
		{
			get
			{
				return m_HeadingId;
			}
			set
			{
				m_HeadingId = value;
			}
		}

		/// <summary>
		/// Gets or sets the image id.
		/// </summary>
		/// <value>The image id.</value>
		public string ImageId
		{
			get
			{
				return m_ImageId;
			}
			set
			{
				m_ImageId = value;
			}
		}

		/// <summary>
		/// Gets or sets the suggestion id.
		/// </summary>
		/// <value>The suggestion id.</value>
		public string SuggestionId
		{
			get
			{
				return m_SuggestionId;
			}
			set
			{
				m_SuggestionId = value;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Initializes a new instance of the <see cref="BaseException"/> class.
		/// </summary>
		protected BaseException() : this( BaseExceptionMessageString, null ) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="BaseException"/> class.
		/// </summary>
		/// <param name="innerException">The inner exception.</param>
		protected BaseException( Exception innerException ) : this( BaseExceptionMessageString, innerException ) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="BaseException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		protected BaseException( string message ) : this( message, null ) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="BaseException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="innerException">The inner exception.</param>
		protected BaseException( string message, Exception innerException ) : base( message, innerException )
		{
			// Initialize the private variables
			m_ErrorId = 1;
			// These defaults apply to every instance built through the public-facing constructors.
			// They remain in place until a caller or derived class sets the properties. As a
			// result, TitleId starts out holding the same text as the default message, not a
			// lookup key.
			m_TitleId = BaseExceptionMessageString;
			m_HeadingId = BaseExceptionHeadingString;
			// The image key defaults to an empty string rather than null, so a display that reads
			// ImageId receives a string either way unless a caller assigns null.
			m_ImageId = String.Empty;
			m_SuggestionId = BaseExceptionSuggestionString;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BaseException"/> class.
		/// </summary>
		/// <param name="info">The info.</param>
		/// <param name="context">The context.</param>
		protected BaseException( SerializationInfo info, StreamingContext context )
			: base( info, context )
		{
			if( null != info )
			{
				// These keys must match the names written in GetObjectData exactly, including
				// case. SerializationInfo.GetInt32 and GetString throw a SerializationException
				// when a key is absent. Data written without these five entries therefore cannot
				// be read back by this constructor.
				m_ErrorId = info.GetInt32( "ErrorID" );
				m_TitleId = info.GetString( "TitleID" );
				m_HeadingId = info.GetString( "HeadingID" );
				m_ImageId = info.GetString( "ImageID" );
				m_SuggestionId = info.GetString( "SuggestionID" );
			}
		}

		/// <summary>
		/// When overridden in a derived class, sets the <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> with information about the exception.
		/// </summary>
		/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext"></see> that contains contextual information about the source or destination.</param>
		/// <exception cref="T:System.ArgumentNullException">The <paramref name="info"></paramref> parameter is a null reference (Nothing in Visual Basic).</exception>
		/// <filterpriority>2</filterpriority>
		/// <PermissionSet>
		/// 	<IPermission class="System.Security.Permissions.SecurityPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Flags="SerializationFormatter"/>
		/// </PermissionSet>
		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Call the base to do the serializaition
			base.GetObjectData(info, context);

			// Serialize the seriailzation stuff, if it exist.
			info.AddValue( "ErrorID", m_ErrorId );
			// The key names are shared with the deserialization constructor. Renaming one side
			// alone breaks the round trip between processes.
			info.AddValue( "TitleID", m_TitleId );
			info.AddValue( "HeadingID", m_HeadingId );
			info.AddValue( "ImageID", m_ImageId );
			info.AddValue( "SuggestionID", m_SuggestionId );
		}

		/// <summary>
		/// When overridden in a derived class, sets the <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> with information about the exception.
		/// </summary>
		/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext"></see> that contains contextual information about the source or destination.</param>
		/// <exception cref="T:System.ArgumentNullException">The <paramref name="info"></paramref> parameter is a null reference (Nothing in Visual Basic).</exception>
		/// <filterpriority>2</filterpriority>
		/// <PermissionSet>
		/// 	<IPermission class="System.Security.Permissions.SecurityPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Flags="SerializationFormatter"/>
		/// </PermissionSet>
		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The check runs before forwarding, so overrides of the protected overload always
			// receive a non-null info.
			if( null == info )
				throw new ArgumentNullException( "info" );

			// The formatter calls this explicit interface member. It forwards to the protected
			// virtual overload so that derived exceptions can override that overload, add their
			// own values, and still have these base values written.
			this.GetObjectData( info, context );
		}
		#endregion
	}
}
