/*
 * Localization contract that lists languages, sets the current one, and translates text keys and
 * error-code keys separately.
 */
using CommonLib;
using System.Collections.Generic;

namespace VMM.Infrastructure.Localization
{
	public interface ITranslationProvider
	{
		IEnumerable<LANGUAGE_TYPE> Languages { get; }
		object Translate(string key);
		object TranslateErrCode(string key);
		void SetCurrentLanguage(LANGUAGE_TYPE lang);
	}
}
