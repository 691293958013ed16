/*
 * Represents one takeoff project linked to a bridge: the takeoff system id and name, the project
 * id and name, and an ITakeoffProjectContext from the takeoff engine factory. Identity rests only
 * on system id and project id, compared case-sensitively, so Equals and GetHashCode can key sets
 * and dictionaries. StreamIn resolves the context when it reads the system id and then lets the
 * context read its nested record, unless the instance was built with skipLoadingProjectContext.
 */
using System;
using renlaVio.Bridge.DataProvider;
using renlaVio.Bridge.TakeoffInterface;
using renlaVio.Domain;
using renlaVio.Bridge.Core.Extensions;
using renlaVio.Bridge.Core.Integration;
using renlaVio.Bridge.Core.Services;

namespace renlaVio.Bridge.Core.Model
{
	public class BridgrenlaVioProject : IEquatable<BridgrenlaVioProject>, ICloneable<BridgrenlaVioProject>, IRStreamable
	{
		/// <summary>
		/// Fixed at construction. Clone does not carry it over, so a clone uses the default false.
		/// </summary>
		private readonly bool _skipLoadingProjectContext;
		public BridgrenlaVioProject(bool skipLoadingProjectContext = false)
		{
			_skipLoadingProjectContext = skipLoadingProjectContext;
		}
		public string TkoSystemId { get; set; }
		public string TkoSystemName { get; set; }

		public string TkoProjectId { get; set; }

		public string TkoProjectName { get; set; }

		public ITakeoffProjectContext TakeoffProjectContext { get; set; }

		public bool Equals(BridgrenlaVioProject other)
		{
			if (other == null)
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				return true;
			}

			// Names and context play no part, so two projects with the same ids but different
			// names are equal.
			return string.Equals(TkoSystemId, other.TkoSystemId) && string.Equals(TkoProjectId, other.TkoProjectId);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			if (ReferenceEquals(this, obj))
			{
				return true;
			}

			// An exact type match is required, so an instance and a subclass instance are never
			// equal through this overload.
			if (obj.GetType() != GetType())
			{
				return false;
			}

			return Equals((BridgrenlaVioProject) obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// The 397 multiplier spreads the system hash before the XOR, and unchecked lets
				// the product wrap on overflow instead of throwing; a null id contributes 0.
				return ((TkoSystemId != null ? TkoSystemId.GetHashCode() : 0)*397) ^ (TkoProjectId != null ? TkoProjectId.GetHashCode() : 0);
			}
		}

		public BridgrenlaVioProject Clone()
		{
			// Shallow copy: the clone shares the same TakeoffProjectContext object.
			return new BridgrenlaVioProject
					{
						TkoSystemId = TkoSystemId,
						TkoSystemName = TkoSystemName,
						TkoProjectId = TkoProjectId,
						TkoProjectName = TkoProjectName,
						TakeoffProjectContext = TakeoffProjectContext
					};
		}

		public void StreamIn(RStrmIn reader)
		{
			while (reader.MoveNext())
			{
				var propertyId = reader.GetPropertyId(ModelSchema.BridgrenlaVioProjectKeywordArray);
				if (propertyId == -1)
				{
					propertyId = reader.GetPropertyId(ModelSchema.BridgrenlaVioProjectKeywordArrayOld);
				}
				switch (propertyId)
				{
					case (int)BridgrenlaVioProjectProperty.TakeoffSystemId:
						TkoSystemId = reader.ReadString();
						// The system name is looked up even when context loading is skipped, so
						// summaries still show it.
						var takeoffEngineFactory = ServiceLocatorHelper.Instance.TakeoffEngineFactory;
						if (!_skipLoadingProjectContext) TakeoffProjectContext = takeoffEngineFactory.GetTakeoffEngine(TkoSystemId);
						TkoSystemName = takeoffEngineFactory.GetTkoSystemDescription(TkoSystemId);
						break;
					case (int)BridgrenlaVioProjectProperty.TakeoffProjectId:
						TkoProjectId = reader.ReadString();
						break;
					case (int)BridgrenlaVioProjectProperty.TakeoffProjectName:
						TkoProjectName = reader.ReadString();
						break;
					// Relies on the system id record coming first, since the context resolved
					// there is the one that reads this record.
					case (int)BridgrenlaVioProjectProperty.TakeoffProjectContext:
						if (_skipLoadingProjectContext)
						{
							reader.SkipObject();
						}
						else
						{
							// The property id is sampled before and after the context reads. If it
							// is unchanged, the context left the reader on its own record, so
							// SkipObject moves past it.
							var prevPropertyId = reader.GetPropertyId(ModelSchema.BridgrenlaVioProjectKeywordArray);
							TakeoffProjectContext.StreamIn(reader);
							var postPropertyId = reader.GetPropertyId(ModelSchema.BridgrenlaVioProjectKeywordArray);
							if (prevPropertyId == postPropertyId) //structure not corrupted, but load errors, so skip
							{
								reader.SkipObject();
							}
						}
						break;
				}
			}
		}

		public void StreamOut(RStrmOut writer)
		{
			foreach (var kwd in ModelSchema.BridgrenlaVioProjectKeywordArray.RKwdCollection)
			{
				string propertyName = kwd.Name;
				switch (kwd.Id)
				{
					case (int)BridgrenlaVioProjectProperty.TakeoffSystemId:
						writer.WriteString(propertyName, TkoSystemId);
						break;
					case (int)BridgrenlaVioProjectProperty.TakeoffProjectId:
						writer.WriteString(propertyName, TkoProjectId);
						break;
					case (int)BridgrenlaVioProjectProperty.TakeoffProjectName:
						writer.WriteString(propertyName, TkoProjectName);
						break;
					case (int)BridgrenlaVioProjectProperty.TakeoffProjectContext:
						writer.ObjectBegin(BridgrenlaVioProjectProperty.TakeoffProjectContext.ToString());
						// Always written as a nested object, so StreamOut assumes a context is
						// set; instances loaded with the skip flag have none unless one is
						// assigned.
						TakeoffProjectContext.StreamOut(writer);
						writer.ObjectEnd();
						break;
				}
			}
		}
	}
}
