/*
 * Contract for a message prompt with up to two optional buttons and their actions, plus an
 * optional cancel action; all default to null.
 */
using System;

namespace VelraTra.Dependencies
{
    public interface IPrompterDependency
    {
        void Prompt(string title, string message,
            string primaryButton = null, Action primaryButtonAction = null,
            string secondaryButton = null, Action secondaryButtonAction = null,
            Action cancelAction = null);
    }
}
