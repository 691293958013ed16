/*
 * Reads the content section of a TSX stream into lists of Brkdn, TraceAll, TsxLayer, TsxBidCode
 * and StdExt objects. TsxContent.StreamIn dispatches each keyword to a new child object, hands it
 * the same reader to consume its own keywords, and then appends the child to the matching list.
 * Brkdn reads its Cat the same way and decodes its Dflt strings into ID and Desc pairs. Writing is
 * not supported: every StreamOut here throws NotSupportedException.
 */
using System.Collections.Generic;
using renlaVio.Domain;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model.Tsx
{
    public partial class TsxContent : IRStreamable
    {
        /// <summary>
        /// Ordinals 0 to 4 are the keyword ids and the member names are the keywords, so member
        /// order and spelling must match the stream.
        /// </summary>
        public enum TsxContentProperty
        {
            Brkdn,
            TraceAll,
            Layer,
            BidCode,
            StdExt
        } //x5 is count of enumerations

        /// <summary>
        /// Public static and shared by every TsxContent read; GetPropertyId resolves incoming
        /// keywords against it.
        /// </summary>
        public static RKwdMap TsxContentKeywordArray = new RKwdMap(new[]
        {
            new RKwd((int)TsxContentProperty.Brkdn,
                TsxContentProperty.Brkdn.ToString()),
            new RKwd((int)TsxContentProperty.TraceAll,
                TsxContentProperty.TraceAll.ToString()),
            new RKwd((int)TsxContentProperty.Layer,
                TsxContentProperty.Layer.ToString()),
            new RKwd((int)TsxContentProperty.BidCode,
                TsxContentProperty.BidCode.ToString()),
            new RKwd((int)TsxContentProperty.StdExt,
                TsxContentProperty.StdExt.ToString())
        });

        /// <summary>
        /// The lists are created up front so StreamIn can append without null checks, and an object
        /// read from an empty stream still has five empty lists.
        /// </summary>
        public TsxContent()
        {
            this.BrkdnCollection = new List<Brkdn>();
            this.TraceAllCollection = new List<TraceAll>();
            this.LayerCollection = new List<TsxLayer>();
            this.BidCodeCollection = new List<TsxBidCode>();
            this.StdExCollection = new List<StdExt>();
        }

        public List<Brkdn> BrkdnCollection { get; set; }

        public List<TraceAll> TraceAllCollection { get; set; }

        public List<TsxLayer> LayerCollection { get; set; }

        public List<TsxBidCode> BidCodeCollection { get; set; }

        public List<StdExt> StdExCollection { get; set; }

        #region Implementation of IRStreamable

        /// <summary>
        ///     Deserializes instance from stream
        /// </summary>
        public void StreamIn(RStrmIn reader)
        {
            // Repeated keywords accumulate: three Brkdn entries in the stream yield three items in
            // BrkdnCollection, in stream order.
            while (reader.MoveNext())
                switch (reader.GetPropertyId(TsxContentKeywordArray))
                {
                    case (int)TsxContentProperty.Brkdn:
                        // The child reads from the shared reader until its own MoveNext loop ends,
                        // and then this loop resumes with the next keyword at this level.
                        var brkdn = new Brkdn();
                        brkdn.StreamIn(reader);
                        BrkdnCollection.Add(brkdn);
                        break;
                    case (int)TsxContentProperty.TraceAll:
                        var traceAll = new TraceAll();
                        traceAll.StreamIn(reader);
                        TraceAllCollection.Add(traceAll);
                        break;
                    case (int)TsxContentProperty.Layer:
                        var layer = new TsxLayer();
                        layer.StreamIn(reader);
                        LayerCollection.Add(layer);
                        break;
                    case (int)TsxContentProperty.BidCode:
                        var bidCode = new TsxBidCode();
                        bidCode.StreamIn(reader);
                        BidCodeCollection.Add(bidCode);
                        break;
                    case (int)TsxContentProperty.StdExt:
                        var stdExt = new StdExt();
                        stdExt.StreamIn(reader);
                        StdExCollection.Add(stdExt);
                        break;
                    default:
                        // Any id without a case is skipped as a whole object, so its nested
                        // contents are not read as TsxContent keywords.
                        reader.SkipObject();
                        break;
                }
        }

        public void StreamOut(RStrmOut writer)
        {
            // Content can only be read in this model; streaming it out always throws.
            throw new System.NotSupportedException();
        }

        #endregion
    }

    public partial class Brkdn : IRStreamable
    {
        /// <summary>
        /// Ids 0 to 2; StdExt is listed so the keyword is recognised, but StreamIn has no case for
        /// it, so it is skipped.
        /// </summary>
        public enum BrkdnProperty
        {
            Cat,
            Dflt,
            StdExt
        } //x3 is count of enumerations

        public static RKwdMap BrkdnKeywordArray = new RKwdMap(new[]
        {
            new RKwd((int)BrkdnProperty.Cat,
                BrkdnProperty.Cat.ToString()),
            new RKwd((int)BrkdnProperty.Dflt,
                BrkdnProperty.Dflt.ToString()),
            new RKwd((int)BrkdnProperty.StdExt,
                BrkdnProperty.StdExt.ToString())
        });

        /// <summary>
        /// Cat starts as an empty object so it is never null, even when the stream carries no Cat
        /// keyword.
        /// </summary>
        public Brkdn()
        {
            this.Cat = new Cat();
            this.Dflt = new List<Dflt>();
        }

        public Cat Cat { get; set; }

        public List<Dflt> Dflt { get; set; }

        #region Implementation of IRStreamable

        /// <summary>
        ///     Deserializes instance from stream
        /// </summary>
        public void StreamIn(RStrmIn reader)
        {
            while (reader.MoveNext())
                switch (reader.GetPropertyId(BrkdnKeywordArray))
                {
                    case (int)BrkdnProperty.Cat:
                        // A fresh Cat replaces the current one, so if Cat appears twice the last
                        // occurrence wins.
                        this.Cat = new Tsx.Cat();
                        this.Cat.StreamIn(reader);
                        break;
                    case (int)BrkdnProperty.Dflt:
                        // A Dflt value is one string split at commas: "01,General" gives ID "01"
                        // and Desc "General", while "A,B,C" gives ID "A" and Desc "B" and drops
                        // "C".
                        var strVal = reader.ReadString();
                        if (strVal.Contains(","))
                        {
                            var dflt = new Dflt();
                            dflt.ID = strVal.Split(',')[0];
                            dflt.Desc = strVal.Split(',')[1];
                            this.Dflt.Add(dflt);
                        }
                        else
                        {
                            // Without a comma, an empty Dflt with null ID and Desc is still added,
                            // so each Dflt keyword adds exactly one entry.
                            this.Dflt.Add(new Dflt());
                        }

                        break;
                    default:
                        // Unknown keywords are skipped as whole objects, so reading continues at
                        // the next keyword.
                        reader.SkipObject();
                        break;
                }
        }

        public void StreamOut(RStrmOut writer)
        {
            // Like TsxContent, breakdowns can be read but never written.
            throw new System.NotSupportedException();
        }

        #endregion
    }

    public partial class Cat : IRStreamable
    {
        /// <summary>
        /// Ten keyword ids, 0 to 9, one for each property read in StreamIn.
        /// </summary>
        public enum CatProperty
        {
            ID,
            Desc,
            Guid,
            MLen,
            PLen,
            CaseSpec,
            Locked,
            NewProj,
            ProjLock,
            ProjUsed
        } //x10 is count of enumerations

        /// <summary>
        /// Built from CatProperty, so each keyword's id and name always come from the same enum
        /// member.
        /// </summary>
        public static RKwdMap CatKeywordArray = new RKwdMap(new[]
        {
            new RKwd((int)CatProperty.ID,
                CatProperty.ID.ToString()),
            new RKwd((int)CatProperty.Desc,
                CatProperty.Desc.ToString()),
            new RKwd((int)CatProperty.Guid,
                CatProperty.Guid.ToString()),
            new RKwd((int)CatProperty.MLen,
                CatProperty.MLen.ToString()),
            new RKwd((int)CatProperty.PLen,
                CatProperty.PLen.ToString()),
            new RKwd((int)CatProperty.CaseSpec,
                CatProperty.CaseSpec.ToString()),
            new RKwd((int)CatProperty.Locked,
                CatProperty.Locked.ToString()),
            new RKwd((int)CatProperty.NewProj,
                CatProperty.NewProj.ToString()),
            new RKwd((int)CatProperty.ProjLock,
                CatProperty.ProjLock.ToString()),
            new RKwd((int)CatProperty.ProjUsed,
                CatProperty.ProjUsed.ToString())
        });

        /// <summary>
        /// Text fields from the stream; the integer fields below hold values exactly as read, with
        /// no range checks.
        /// </summary>
        public string ID { get; set; }

        public string Desc { get; set; }

        public string Guid { get; set; }

        public int MLen { get; set; }

        public int PLen { get; set; }

        public int CaseSpec { get; set; }

        public int Locked { get; set; }

        public int NewProj { get; set; }

        public int ProjLock { get; set; }

        public int ProjUsed { get; set; }

        #region Implementation of IRStreamable

        /// <summary>
        ///     Deserializes instance from stream
        /// </summary>
        public void StreamIn(RStrmIn reader)
        {
            // Reads one value per keyword, a string for ID, Desc and Guid and an integer for the
            // other seven; a repeated keyword overwrites the earlier value.
            while (reader.MoveNext())
                switch (reader.GetPropertyId(CatKeywordArray))
                {
                    case (int)CatProperty.ID:
                        ID = reader.ReadString();
                        break;
                    case (int)CatProperty.Desc:
                        Desc = reader.ReadString();
                        break;
                    case (int)CatProperty.Guid:
                        Guid = reader.ReadString();
                        break;
                    case (int)CatProperty.MLen:
                        MLen = reader.ReadInteger();
                        break;
                    case (int)CatProperty.PLen:
                        PLen = reader.ReadInteger();
                        break;
                    case (int)CatProperty.CaseSpec:
                        CaseSpec = reader.ReadInteger();
                        break;
                    case (int)CatProperty.Locked:
                        Locked = reader.ReadInteger();
                        break;
                    case (int)CatProperty.NewProj:
                        NewProj = reader.ReadInteger();
                        break;
                    case (int)CatProperty.ProjLock:
                        ProjLock = reader.ReadInteger();
                        break;
                    case (int)CatProperty.ProjUsed:
                        ProjUsed = reader.ReadInteger();
                        break;
                }
        }

        public void StreamOut(RStrmOut writer)
        {
            // Cat is read-only, like the objects that contain it.
            throw new System.NotSupportedException();
        }

        #endregion
    }

    /// <summary>
    /// A plain pair that Brkdn builds from a comma-separated Dflt string; it is not streamable
    /// itself.
    /// </summary>
    public class Dflt
    {
        public string ID { get; set; }

        public string Desc { get; set; }
    }
}
