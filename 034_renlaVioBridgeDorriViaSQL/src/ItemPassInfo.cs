namespace renlaVio.Bridge.DorriVia.SQL
{
    using Bridge.EstimatingInterface;
    using global::DorriVia.Data;
    using global::DorriVia.Takeoff;
    using Domain;

    /// <summary>
    /// The item pass info.
    /// </summary>
    public class ItemPassInfo : IRStreamable
    {
        #region Constants

        /// <summary>
        /// Defines the KeywordArrayOld.
        /// </summary>
        private static readonly RKwd[] KeywordArrayOld = new[]
        {
            new RKwd((int)ItemPassInfoProperty.Pass, "PassIndex"),
            new RKwd((int)ItemPassInfoProperty.Res, "ResourceId"),
            new RKwd((int)ItemPassInfoProperty.Seq, "ItemId"),
            new RKwd((int)ItemPassInfoProperty.Id, "Id")
        };

        /// <summary>
        /// Defines the KeywordArray.
        /// </summary>
        private static readonly RKwd[] KeywordArray = new[]
                                                    {
                                                        new RKwd((int)ItemPassInfoProperty.Pass, ItemPassInfoProperty.Pass.ToString()),
                                                        new RKwd((int)ItemPassInfoProperty.Res, ItemPassInfoProperty.Res.ToString()),
                                                        new RKwd((int)ItemPassInfoProperty.Seq, ItemPassInfoProperty.Seq.ToString()),
                                                        new RKwd((int)ItemPassInfoProperty.Id, ItemPassInfoProperty.Id.ToString()),
                                                        new RKwd((int)ItemPassInfoProperty.OTi, ItemPassInfoProperty.OTi.ToString()),
                                                        new RKwd((int)ItemPassInfoProperty.PSId, ItemPassInfoProperty.PSId.ToString()),
                                                        new RKwd((int)ItemPassInfoProperty.IGuid, ItemPassInfoProperty.IGuid.ToString()),
                                                    };

        /// <summary>
        /// The item assignment properties.
        /// </summary>
        public enum ItemPassInfoProperty
        {
            /// <summary>
            /// The pass.
            /// </summary>
            Pass,

            /// <summary>
            /// The res.
            /// </summary>
            Res,

            /// <summary>
            /// The seq.
            /// </summary>
            Seq,

            /// <summary>
            /// The id.
            /// </summary>
            Id,

            /// <summary>
            /// The o ti
            /// </summary>
            OTi,

            /// <summary>
            /// The p sid
            /// </summary>
            PSId,

            /// <summary>
            /// The IGuid
            /// </summary>
            IGuid,
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the pass id.
        /// </summary>
        public int PassIndex { get; set; }

        /// <summary>
        /// Gets or sets the item id.
        /// </summary>
        public string ResourceId { get; set; }

        /// <summary>
        /// Gets or sets the group phase.
        /// </summary>
        public string GroupPhase { get; set; }

        /// <summary>
        /// Gets or sets the item sequence id.
        /// </summary>
        public int ItemSequenceId { get; set; }

        /// <summary>
        /// Gets or sets the item guid.
        /// </summary>
        public string ItemGuid { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether one time item.
        /// </summary>
        public bool OneTimeItem { get; set; }

        /// <summary>
        /// Gets or sets the pass sequence id.
        /// </summary>
        public int PassSequenceId { get; set; }
        #endregion                

        #region Public Methods

        /// <summary>
        /// The stream in.
        /// </summary>
        /// <param name="reader">
        /// The reader.
        /// </param>
        public void StreamIn(RStrmIn reader)
        {

            // Reads each keyword until the stream ends.
            while (reader.MoveNext())
            {
                var id = reader.GetPropertyId(KeywordArray);
                // Names not found in the current array are looked up in the old array, whose ids 0
                // to 3 map onto Pass, Res, Seq and Id.
                if (id == -1)
                    id = reader.GetPropertyId(KeywordArrayOld);

                // Id is recognised but never stored, and an unknown name gives -1 and is skipped;
                // the old "ItemId" maps to Seq.
                switch (id)
                {
                    case (int)ItemPassInfoProperty.Res:
                        this.ResourceId = reader.ReadString();
                        break;

                    case (int)ItemPassInfoProperty.Pass:
                        this.PassIndex = reader.ReadInteger();
                        break;

                    case (int)ItemPassInfoProperty.Seq:
                        this.ItemSequenceId = reader.ReadInteger();
                        break;

                    case (int)ItemPassInfoProperty.OTi:
                        this.OneTimeItem = reader.ReadBoolean();
                        break;

                    case (int)ItemPassInfoProperty.PSId:
                        this.PassSequenceId = reader.ReadInteger();
                        break;

                    case (int)ItemPassInfoProperty.IGuid:
                        this.ItemGuid = reader.ReadString();
                        break;
                }
            }
        }

        /// <summary>
        /// The stream out.
        /// </summary>
        /// <param name="writer">
        /// The writer.
        /// </param>
        public void StreamOut(RStrmOut writer)
        {
            // Always writes the current keyword names, so data read in the old form is saved in
            // the new form.
            foreach (var result in KeywordArray)
            {
                var propNm = result.Name;
                switch (result.Id)
                {
                    // Id has no case here, so it is never written.
                    case (int)ItemPassInfoProperty.Res:
                        writer.WriteString(propNm, this.ResourceId);
                        break;

                    case (int)ItemPassInfoProperty.Pass:
                        writer.WriteInteger(propNm, this.PassIndex);
                        break;

                    case (int)ItemPassInfoProperty.Seq:
                        writer.WriteInteger(propNm, this.ItemSequenceId);
                        break;

                    case (int)ItemPassInfoProperty.OTi:
                        writer.WriteBoolean(propNm, this.OneTimeItem);
                        break;

                    case (int)ItemPassInfoProperty.PSId:
                        writer.WriteInteger(propNm, this.PassSequenceId);
                        break;

                    case (int)ItemPassInfoProperty.IGuid:
                        writer.WriteString(propNm, this.ItemGuid);
                        break;
                }
            }
        }
        #endregion

    }
}
