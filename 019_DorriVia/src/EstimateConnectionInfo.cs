/*
 * Identifies one estimate inside an estimate database by a Guid, an integer identity or both, and
 * resolves whichever is missing on demand. When their cached field is empty, the Id, Identity and
 * Name getters each build an EstimateDBService from the wrapped EstimateDBConnectionInfo and read
 * the estimate. Each getter then stores whatever that read returns in the other fields too.
 * Connection strings, commands, parameters and open connections are all delegated to the wrapped
 * database info. Equality and hashing rest on the database info plus the identity, so they may
 * also cause a database read.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Security.Permissions;

using DorriVia.Data;
using DorriVia.Data.SqlClient;

namespace DorriVia
{
    public sealed class EstimateConnectionInfo : ConnectionInfo
    {
        /// <summary>
        /// Cached keys, where zero or Guid.Empty means not yet known; the property getters fill
        /// them in from the database.
        /// </summary>
        private Guid id;
        private int identity;
        private string name = string.Empty;


        public EstimateConnectionInfo()
            :
            this(new EstimateDBConnectionInfo())
        {

        }


        /// <summary>
        /// A null argument is replaced by a default EstimateDBConnectionInfo, so DBConnectionInfo
        /// is not null after construction.
        /// </summary>
        public EstimateConnectionInfo(EstimateDBConnectionInfo databaseConnectionInfo)
        {
            if (databaseConnectionInfo == null)
            {
                databaseConnectionInfo = new EstimateDBConnectionInfo();
            }

            this.DBConnectionInfo = databaseConnectionInfo;
        }


        public EstimateConnectionInfo(EstimateDBConnectionInfo databaseConnectionInfo, Guid id)
        {
            if (databaseConnectionInfo == null)
            {
                databaseConnectionInfo = new EstimateDBConnectionInfo();
            }

            this.DBConnectionInfo = databaseConnectionInfo;

            this.Id = id;
        }


        public override bool IsValid
        {
            get
            {
                // Valid only when the database info is valid and at least one key is known. The
                // lazy getters test this before querying, so an object with neither key never
                // touches the database.
                return this.DBConnectionInfo.IsValid && (this.identity != 0 || this.id != Guid.Empty);
            }
        }


        public EstimateDBConnectionInfo DBConnectionInfo { get; private set; }


        /// <summary>
        /// Copied along by MemberwiseClone but ignored by equality and hashing.
        /// </summary>
        public Guid SessionLockId { get; set; }


        public Guid Id
        {
            get
            {
                // Here IsValid with an empty id means identity is nonzero, so the read goes by
                // identity. A null result leaves id empty, so the getter returns Guid.Empty and
                // tries the read again on the next call.
                if (id == Guid.Empty && this.IsValid)
                {
                    EstimateDBService service = new EstimateDBService(this.DBConnectionInfo);


                    EstimateInfo estimateInfo = service.ReadEstimateInfoInternal(this.identity);


                    if (estimateInfo != null)
                    {
                        this.Name = estimateInfo.Name;
                        this.Id = estimateInfo.ConnectionInfo.Id;
                    }
                }


                return id;
            }


            internal set
            {
                id = value;
            }
        }


        [EditorBrowsable(EditorBrowsableState.Never)]
        public int Identity
        {
            get
            {
                // Resolves the identity from the Guid; if no estimate is found, identity stays
                // unchanged and is returned as is.
                if (this.identity <= 0 && this.IsValid)
                {
                    EstimateDBService service = new EstimateDBService(this.DBConnectionInfo);


                    EstimateInfo estimateInfo = service.ReadEstimateInfo(this.id);


                    if (estimateInfo != null)
                    {
                        this.Name = estimateInfo.Name;
                        this.Identity = estimateInfo.ConnectionInfo.Identity;
                    }
                }


                return identity;
            }


            internal set
            {
                this.identity = value;
            }
        }


        [EditorBrowsable(EditorBrowsableState.Never)]
        public string Name
        {
            get 
            {
                if (string.IsNullOrEmpty(this.name) && this.IsValid)
                {
                    EstimateDBService service = new EstimateDBService(this.DBConnectionInfo);
                    EstimateInfo estimateInfo = null;


                    // Prefers the integer identity when it is positive and falls back to the Guid,
                    // then caches all three values from the single read.
                    if (this.identity > 0)
                    {
                        estimateInfo = service.ReadEstimateInfoInternal(this.identity);
                    }
                    else if (this.id != Guid.Empty)
                    {
                        estimateInfo = service.ReadEstimateInfo(this.id);
                    }


                    if (estimateInfo != null)
                    {
                        this.Name = estimateInfo.Name;
                        this.Id = estimateInfo.ConnectionInfo.Id;
                        this.Identity = estimateInfo.ConnectionInfo.Identity;
                    }
                }


                return this.name; 
            }


            set 
            { 
                // Null is stored as empty, which the getter treats as unknown and may reload.
                this.name = value ?? string.Empty;
            }
        }


        internal override string ConnectionString
        {
            get { return this.DBConnectionInfo.ConnectionString; }
        }


        public EstimateConnectionInfo ShallowCopy()
        {
            return (EstimateConnectionInfo)this.MemberwiseClone();
        }


        public EstimateConnectionInfo DeepCopy()
        {
            EstimateConnectionInfo connectionInfo = (EstimateConnectionInfo)this.MemberwiseClone();
            // Only the database info is deep-copied; keys, SessionLockId and the immutable name
            // string are simply copied.
            connectionInfo.DBConnectionInfo = this.DBConnectionInfo.DeepCopy();


            return connectionInfo;
        }


        public override bool Equals(object obj)
        {
            return this.EqualsInternal(obj);
        }


        public override int GetHashCode()
        {
            return this.GetHashCodeInternal();
        }


        internal override SqlCommand CreateCommand(SqlConnection connection)
        {
            return this.DBConnectionInfo.CreateCommand(connection);
        }


        internal override SqlParameter CreateParameter()
        {
            return this.DBConnectionInfo.CreateParameter();
        }


        internal override SqlConnection CreateOpenConnection()
        {
            return this.DBConnectionInfo.CreateOpenConnection();
        }


        internal override IServiceStrategyFactory CreateServiceStrategyFactory()
        {
            return new SqlServiceStrategyFactory();
        }


        protected override ConnectionInfo ShallowClone()
        {
            return ShallowCopy();
        }


        protected override ConnectionInfo DeepClone()
        {
            return DeepCopy();
        }


        protected override bool EqualsInternal(object value)
        {
            if (object.ReferenceEquals(this, value))
            {
                return true;
            }


            if (value == null)
            {
                return false;
            }


            if (this.GetType() != value.GetType())
            {
                return false;
            }


            EstimateConnectionInfo connectionInfo = (EstimateConnectionInfo)value;


            if (!this.DBConnectionInfo.Equals(connectionInfo.DBConnectionInfo))
            {
                return false;
            }


            // Cheap checks come first: a matching known identity or Guid decides the result
            // without a database read.
            if (this.identity != default(int) && this.identity == connectionInfo.identity)
            {
                return true;
            }


            if (this.id != Guid.Empty && this.id == connectionInfo.id)
            {
                return true;
            }

            // Falls back to the Identity getters, which may read the database. Example: this
            // object has identity 5 only and the other has Guid G only. Both cached checks fail,
            // then the other's Identity resolves G, and if that read returns 5 the two are equal.
            return this.Identity != default(int) && this.Identity == connectionInfo.Identity;
        }


        protected override int GetHashCodeInternal()
        {
            // Uses Identity rather than the Guid so that objects judged equal through a resolved
            // identity also hash alike; this too may query the database.
            return this.DBConnectionInfo.GetHashCode() ^ this.Identity.GetHashCode();
        }
    }
}
