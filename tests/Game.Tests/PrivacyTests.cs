/*
 * Checks that setting privacy sections through PrivacyHandler changes what
 * Privacy.IsSectionApproved reports. A "RefreshAssetState: Privacy" log is counted to see the
 * refresh, and disabling PrivacyBehaviour stops further refresh logs.
 */
using System;
using System.Collections.Generic;
using RenvaTra.Privacy;
using UnityEngine;
using Xunit;

public class PrivacyTests : GameTest
{
	[Fact]
	public void ApprovedSectionIsSeenByPrivacyAndEnabledBehaviours()
	{
		PrivacyHandler handler = UnityEngine.Object.FindObjectOfType<PrivacyHandler>();
		List<string> logs = new List<string>();
		Action<string> log = p => { if (p.StartsWith("RefreshAssetState")) logs.Add(p); };
		Debug.onLog += log;
		handler.SetSectionState(SectionType.ADVERTISING, PrivacyState.APPROVE);
		Assert.True(Privacy.IsSectionApproved(SectionType.ADVERTISING));
		Assert.False(Privacy.IsSectionApproved(SectionType.ANALYTICS));
		// The first approval logs one refresh for the privacy asset.
		Assert.Equal(new[] { "RefreshAssetState: Privacy" }, logs);
		handler.SetSectionState(SectionType.ANALYTICS, PrivacyState.APPROVE);
		handler.SetSectionState(SectionType.ADVERTISING, PrivacyState.DECLINE);
		Assert.False(Privacy.IsSectionApproved(SectionType.ADVERTISING));
		Assert.True(Privacy.IsSectionApproved(SectionType.ANALYTICS));
		// Approving analytics and declining advertising raise the count from 1 to 2.
		Assert.Equal(2, logs.Count);
		handler.GetComponent<PrivacyBehaviour>().enabled = false;
		handler.SetSectionState(SectionType.ADVERTISING, PrivacyState.APPROVE);
		Debug.onLog -= log;
		// With PrivacyBehaviour disabled, a further approval adds no refresh log.
		Assert.Equal(2, logs.Count);
	}
}
