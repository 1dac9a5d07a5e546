/*
 * Holds one document's selection-list classification result and exposes it through
 * IClassLocatorResult, with an integer view of the fractional confidence and a name-to-text
 * lookup. Several read-only properties are derived from the ranked Candidates list or mirror the
 * stored valuation fields. A second type supplies a locator field whose validation, copy-paste and
 * id members do nothing.
 */
using CECommon.Interfaces;
using CECommon.Structures;
using VeltaRio.Settings.ExtractionTypes.SelectionList;
using System.Globalization;

namespace VeltaRio.Settings.ExtractionTypes
{
	[Serializable]
	public sealed class SelectionListLocatorResult : IClassLocatorResult
	{
		public string Type { get; set; }
		public double Confidence { get; set; }
		/// <summary>
		/// The interface sees a whole number, rounded away from zero: 72.5 reads as 73 and -0.5 as
		/// -1. Setting it stores the integer unchanged in the double.
		/// </summary>
		int IClassLocatorResult.Confidence
		{
			get => (int)Math.Round(Confidence, MidpointRounding.AwayFromZero);
			set => Confidence = value;
		}
		public string FileNameFull { get; set; }
		/// <summary>
		/// Computed on each read from FileNameFull, so it has no setter of its own.
		/// </summary>
		public string FileName => Path.GetFileName(FileNameFull);
		public WorkflowDocument Document { get; set; }
		public string OriginalPath { get; set; }

		public string CatalogId { get; set; }
		public string CatalogVersion { get; set; }
		public string ConfigurationHash { get; set; }
		public double ElapsedMilliseconds { get; set; }
		public string ProcessKey { get; set; }
		public string ProcessCode { get; set; }
		public string ProcessTitle { get; set; }
		public string ProcessPath { get; set; }
		public string SuggestedProcessKey { get; set; }
		public string SuggestedProcessTitle { get; set; }
		public string SelectionListId { get; set; }
		public string SelectionListTitle { get; set; }
		public string Actor { get; set; }
		public string ValuationRuleId { get; set; }
		public string ValuationAction { get; set; }
		public string RetentionPeriod { get; set; }
		public string RetentionTrigger { get; set; }
		public string ValuationRaw { get; set; }
		public SelectionListValuationStatus ValuationStatus { get; set; }
		public SelectionListDecisionStatus DecisionStatus { get; set; }
		public double ScoreMargin { get; set; }
		/// <summary>
		/// The second and third candidates' process keys, the valuation of the suggested process
		/// and the valuations of the three best candidates.
		/// </summary>
		public string SuggestedProcessKey2 => Candidates.ElementAtOrDefault(1)?.Process.ProcessKey;
		public string SuggestedProcessKey3 => Candidates.ElementAtOrDefault(2)?.Process.ProcessKey;
		/// <summary>
		/// Both suggested-valuation properties read null until SuggestedProcessKey is set, and
		/// after that they mirror ValuationRaw and ValuationStatus.
		/// </summary>
		public string SuggestedValuationRaw => SuggestedProcessKey == null ? null : ValuationRaw;
		public SelectionListValuationStatus? SuggestedValuationStatus => SuggestedProcessKey == null ? null : ValuationStatus;
		/// <summary>
		/// Takes the first valuation rule's Raw from each of the top three candidates, drops nulls
		/// and joins the rest with "; ". Raws "A", none and "C" give "A; C", and no candidates give
		/// an empty string.
		/// </summary>
		public string TopThreeValuationRaw => string.Join("; ", Candidates.Take(3).Select(candidate => candidate.Process.ValuationRules.FirstOrDefault()?.Raw).Where(raw => raw != null));
		public SelectionListValuationStatus TopThreeValuationStatus => ValuationStatus;
		public string ValuationRuleIds => ValuationRuleId;
		/// <summary>
		/// The keys of the accepted process's subprocesses ("; " between them), when the locator
		/// resolves subprocesses.
		/// </summary>
		public string SubprocessNames { get; set; }
		public SelectionListSubprocessStatus SubprocessStatus { get; set; }
		/// <summary>
		/// Kept out of serialization. The Suggested*2/3, TopThree* and TopCandidateProcessKeys
		/// properties read it in its current order, so index 0 is treated as the best candidate.
		/// </summary>
		[NonSerialized]
		public List<SelectionListCandidate> Candidates = new List<SelectionListCandidate>();
		public IReadOnlyList<string> TopCandidateProcessKeys => Candidates
			.Select(candidate => candidate.Process.ProcessKey)
			.ToList();

		/// <summary>
		/// Maps an exact, case-sensitive field name to text. Enums use their names, and the two
		/// doubles use "0.####" in the invariant culture, so 0.123456 gives "0.1235" and 12 gives
		/// "12". Any other name, including derived ones such as SubprocessNames, gives null.
		/// </summary>
		public string GetValue(string fieldName)
		{
			return fieldName switch
			{
				"CatalogId" => CatalogId,
				"CatalogVersion" => CatalogVersion,
				"ProcessKey" => ProcessKey,
				"ProcessCode" => ProcessCode,
				"ProcessTitle" => ProcessTitle,
				"ProcessPath" => ProcessPath,
				"SuggestedProcessKey" => SuggestedProcessKey,
				"SuggestedProcessTitle" => SuggestedProcessTitle,
				"SelectionListId" => SelectionListId,
				"SelectionListTitle" => SelectionListTitle,
				"Actor" => Actor,
				"ValuationRuleId" => ValuationRuleId,
				"ValuationAction" => ValuationAction,
				"RetentionPeriod" => RetentionPeriod,
				"RetentionTrigger" => RetentionTrigger,
				"ValuationRaw" => ValuationRaw,
				"ValuationStatus" => ValuationStatus.ToString(),
				"DecisionStatus" => DecisionStatus.ToString(),
				"Confidence" => Confidence.ToString("0.####", CultureInfo.InvariantCulture),
				"ScoreMargin" => ScoreMargin.ToString("0.####", CultureInfo.InvariantCulture),
				_ => null
			};
		}
	}

	/// <summary>
	/// Satisfies ILocatorField with no behaviour. Validation returns an empty list, it reports no
	/// child components and no ids, and the store, paste and id-replace members do nothing.
	/// </summary>
	[Serializable]
	public sealed class SelectionListLocatorField : ILocatorField
	{
		public Guid Id { get; set; }
		public string Name { get; set; }

		public List<ValidateResult> Validate(List<Guid> parentIds)
		{
			return new List<ValidateResult>();
		}

		public void StoreItems()
		{
		}

		public void UnStoreItems()
		{
		}

		public void UpdateFromStored(CECommon.RulePasteLogic logic)
		{
		}

		public IEnumerable<IItemsCopyPaste> GetChildComponents()
		{
			return Array.Empty<IItemsCopyPaste>();
		}

		public bool HasComponentId(Guid id)
		{
			return false;
		}

		public void ReplaceComponentId(Guid oldId, Guid newId)
		{
		}
	}
}
