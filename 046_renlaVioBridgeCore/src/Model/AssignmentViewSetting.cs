/*
 * Holds a user's assignment view layout and moves it to and from a keyword-tagged stream through
 * IRStreamable. Each property has a short keyword. A static map ties each keyword's enum id to its
 * name: StreamOut walks that map and writes each property under its name, and StreamIn reads entry
 * after entry and turns each name back into an id through the same map. Enum properties travel as
 * integers, and the listing view option travels as a string.
 */
using System;
using renlaVio.Bridge.Common;
using renlaVio.Domain;

namespace renlaVio.Bridge.Core.Model
{
    /// <summary>
    /// A user's assignment view layout for a bridge, kept as the "AVw" bridge preference.
    /// </summary>
    public class AssignmentViewSetting : IRStreamable
    {
        /// <summary>
        /// The member names become the stream keywords through ToString, so renaming a member
        /// changes the keyword StreamOut writes and StreamIn looks up.
        /// </summary>
        private enum AssignmentViewSettingProperty
        {
            Hir,
            RTy,
            LVw,
            AOp,
            ROp,
            UId
        }

        /// <summary>
        /// Both directions use this map: StreamOut iterates it to decide what to write, and
        /// StreamIn passes it to GetPropertyId. A property left out here is neither written nor
        /// mapped back on reading.
        /// </summary>
        private static readonly RKwdMap AssignmentViewSettingKeywordArray = new RKwdMap(new[]
        {
            new RKwd((int)AssignmentViewSettingProperty.Hir, AssignmentViewSettingProperty.Hir.ToString()),
            new RKwd((int)AssignmentViewSettingProperty.RTy, AssignmentViewSettingProperty.RTy.ToString()),
            new RKwd((int)AssignmentViewSettingProperty.LVw, AssignmentViewSettingProperty.LVw.ToString()),
            new RKwd((int)AssignmentViewSettingProperty.AOp, AssignmentViewSettingProperty.AOp.ToString()),
            new RKwd((int)AssignmentViewSettingProperty.ROp, AssignmentViewSettingProperty.ROp.ToString()),
            new RKwd((int)AssignmentViewSettingProperty.UId, AssignmentViewSettingProperty.UId.ToString())
        });

        /// <summary>
        /// Only DisplayUserIdInReviewItemHierarchy gets a non-default start value. A stream without
        /// the UId keyword therefore leaves it true, while the enums stay at 0 and the listing view
        /// string stays null.
        /// </summary>
        public AssignmentViewSetting()
        {
            DisplayUserIdInReviewItemHierarchy = true;
        }

        public ResourcrenlaVioDisplayHierarchy ReviewItemDisplayHierarchy { get; set; }
        public ResourceType ResourceTypeInMixedMode { get; set; }
        public string SelectedAssignmentListingViewOption { get; set; }
        public AssignmentViewOperationMode AssignmentViewOperationMode { get; set; }
        public RootAssignmentViewOperationMode RootAssignmentViewOperationMode { get; set; }
        public bool DisplayUserIdInReviewItemHierarchy { get; set; }

        /// <summary>
        /// Reads until MoveNext returns false and sets each property whose keyword appears.
        /// Properties missing from the stream keep their current values, so a fresh instance keeps
        /// the constructor defaults for them. An id that matches no case sets nothing, and the loop
        /// moves on.
        /// </summary>
        public void StreamIn(RStrmIn reader)
        {
            while (reader.MoveNext())
            {
                switch (reader.GetPropertyId(AssignmentViewSettingKeywordArray))
                {
                    case (int)AssignmentViewSettingProperty.Hir:
                        // The stored integer is cast straight to the enum, so a number outside the
                        // defined members is kept as that raw value.
                        ReviewItemDisplayHierarchy = (ResourcrenlaVioDisplayHierarchy)reader.ReadInteger();
                        break;
                    case (int)AssignmentViewSettingProperty.RTy:
                        ResourceTypeInMixedMode = (ResourceType)reader.ReadInteger();
                        break;
                    case (int)AssignmentViewSettingProperty.LVw:
                        SelectedAssignmentListingViewOption = reader.ReadString();
                        break;
                    case (int)AssignmentViewSettingProperty.AOp:
                        AssignmentViewOperationMode = (AssignmentViewOperationMode)reader.ReadInteger();
                        break;
                    case (int)AssignmentViewSettingProperty.ROp:
                        RootAssignmentViewOperationMode = (RootAssignmentViewOperationMode)reader.ReadInteger();
                        break;
                    case (int)AssignmentViewSettingProperty.UId:
                        DisplayUserIdInReviewItemHierarchy = reader.ReadBoolean();
                        break;
                }
            }
        }

        /// <summary>
        /// Visits each keyword of the map and writes the matching property under that keyword's
        /// name; each of the six map entries has a case here.
        /// </summary>
        public void StreamOut(RStrmOut writer)
        {
            foreach (var kwd in AssignmentViewSettingKeywordArray.RKwdCollection)
            {
                switch (kwd.Id)
                {
                    case (int)AssignmentViewSettingProperty.Hir:
                        // Enums are written as their int values, which the ReadInteger calls in
                        // StreamIn cast back.
                        writer.WriteInteger(kwd.Name, (int)ReviewItemDisplayHierarchy);
                        break;
                    case (int)AssignmentViewSettingProperty.RTy:
                        writer.WriteInteger(kwd.Name, (int)ResourceTypeInMixedMode);
                        break;
                    case (int)AssignmentViewSettingProperty.LVw:
                        writer.WriteString(kwd.Name, SelectedAssignmentListingViewOption);
                        break;
                    case (int)AssignmentViewSettingProperty.AOp:
                        writer.WriteInteger(kwd.Name, (int)AssignmentViewOperationMode);
                        break;
                    case (int)AssignmentViewSettingProperty.ROp:
                        writer.WriteInteger(kwd.Name, (int)RootAssignmentViewOperationMode);
                        break;
                    case (int)AssignmentViewSettingProperty.UId:
                        writer.WriteBoolean(kwd.Name, DisplayUserIdInReviewItemHierarchy);
                        break;
                }
            }
        }
    }
}
