using System;
using System.ComponentModel;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;

namespace DorriVia.Catalog
{
    /// <summary>
    /// The exception that is thrown when a Catalog database reports a concurrency error.
    /// </summary>
    [EditorBrowsable( EditorBrowsableState.Never )]
    public sealed class CatalogConcurrencyException : DbException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CatalogConcurrencyException"/> class.
        /// </summary>
        public CatalogConcurrencyException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CatalogConcurrencyException"/> class with a specified error message.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public CatalogConcurrencyException( String message ) : this( message, null )
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CatalogConcurrencyException"/> class with a specified error message and a
        /// reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        /// <param name="innerException">The exception that is the cause of the current exception.
        /// If the <paramref name="innerException"/> parameter is not a null reference (Nothing in Visual Basic),
        /// the current exception is raised in a catch block that handles the inner exception.</param>
        [SuppressMessage( "Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Supertype." )]
        [SuppressMessage( "Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Supertype." )]
        public CatalogConcurrencyException( String message, Exception innerException ) : base( message, innerException )
        {
        }
    }
}
