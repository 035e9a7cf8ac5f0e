using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Validation
{
    /// <summary>
    /// A class to hold various data relating to component validation, such as the <paramref name="Check"/> that will run on a given validating event.
    /// </summary>
    public class ValidationData
    {
        /// <summary>
        /// The function that will be run when the given control (key) goes through it's validating event.
        /// </summary>
        public Func<(bool isValid, string message)> Check { get; set; }

        /// <summary>
        /// Create a new instance of a <see cref="ValidationData"/> class with a given <paramref name="Check"/> function.
        /// </summary>
        /// <param name="check">The function that will be run when the given control goes through it's validating event.</param>
        public ValidationData(Func<(bool isValid, string message)> check)
        {
            // Not checked for null. A null check only fails later, when Validating invokes it.
            Check = check;
        }
    }

    /// <summary>
    /// A static class containing functions related to the validation of form controls.
    /// </summary>
    public static class Validation
    {
        /// <summary>
        /// The <see cref="ErrorProvider"/> that will always be used to display error messages when validation fails.
        /// </summary>
        private static ErrorProvider _errorProvider = new ErrorProvider() { BlinkRate = 1000, BlinkStyle = ErrorBlinkStyle.NeverBlink };

        /// <summary>
        /// A dictionary where the keys are <see cref="Control"/>s and the values are the validations that are to be run on the <c>Key</c> <see cref="Control"/>'s <c>Validating</c> event.
        /// </summary>
        private static Dictionary<Control, List<ValidationData>> _validations = new Dictionary<Control, List<ValidationData>>();

        /// <summary>
        /// Gets all error messages from within the form's <see cref="ErrorProvider"/>. Error messages can be set when a validation fails.
        /// </summary>
        /// <returns>A <see cref="List{string}"/> of all error messages when a validation fails. It will be empty if all validations pass.</returns>
        public static List<string> GetAllErrors()
        {
            List<string> errors = new List<string>(); // Create a new list to return.
            // Only controls registered through AddValidation are read. Errors set on the provider
            // for other controls are not returned.
            foreach (KeyValuePair<System.Windows.Forms.Control, List<ValidationData>> kvp in _validations) // Iterate through the collection of key-value pairs.
            {
                string error = _errorProvider.GetError(kvp.Key); // Get the error message of the key from the error provider.
                // Whitespace-only messages count as no error here, matching GetChildErrors, so
                // such a failure never reaches the returned list.
                if (!string.IsNullOrWhiteSpace(error )) // If the error message is not an empty string...
                {
                    errors.Add(error); // Add it to the list of errors.
                }
            }
            return errors; // Return the list of errors.
        }

        /// <summary>
        /// Gets the error message of the given <paramref name="control"/>. Error messages can be set when a validation fails.
        /// </summary>
        /// <param name="control">The <see cref="Control"/> to get the error message of.</param>
        /// <returns>The error message of the given <paramref name="control"/>. <c>null</c> if there is no error.</returns>
        public static string GetError(this Control control)
        {
            return _errorProvider.GetError(control);
        }

        /// <summary>
        /// Get all error messages of the given <paramref name="control"/> and all of it's children recursively.
        /// </summary>
        /// <param name="control">The <see cref="Control"/> to get the error messages of.</param>
        /// <returns>The error messages of all children of the given <paramref name="control"/>. Error messages can be set when a validation fails.
        /// <br/><b></b>An empty <see cref="List{string}"/> will be returned if there are no errors within the children.</returns>
        public static List<string> GetChildErrors(this Control control)
        {
            List<string> errors = new List<string>(); // Create a new list to return.
            // Only registered controls can carry an error. Asking Mono's provider about any other control
            // adds an icon window to its parent, which this walk would then visit without end.
            string error = _validations.ContainsKey(control) ? control.GetError() : null; // Get the error message of the given control.
            if (!string.IsNullOrWhiteSpace(error)) // If the error message of the control is a non-empty string...
            {
                errors.Add(error);
            }
            if (control.HasChildren) // If the control has children...
            {
                foreach (System.Windows.Forms.Control child in control.Controls) // Iterate through the children.
                {
                    // Depth-first: a parent's message comes before its children's, and children
                    // keep the order of the Controls collection.
                    errors.AddRange(child.GetChildErrors()); // Add the result of this function with the child passed in to the errors list.
                }
            }
            return errors; // Return the list of error messages.
        }

        /// <summary>
        /// A helper function that will iterate through all validations stored in a dictionary, executing them on the key.
        /// </summary>
        /// <param name="control">The key. This is the form component with it's <c>Validating</c> attribute that is going through it's validation and the function you want to perform validations for.</param>
        /// <returns>The first error message that is recieved from a validation being run.
        /// <br/><b></b>An empty <see cref="string"/> will be returned if there are no error messages.</returns>
        private static string GetValidationError(Control control)
        {
            if (_validations.ContainsKey(control)) // If the given control is in the dictionary of validations...
            {
                foreach (ValidationData data in _validations[control]) // Iterate through the key's validations.
                {
                    var (isValid, message) = data.Check(); // Get the isValid and message out of the validation function.
                    if (!isValid) // If we are not valid...
                    {
                        // Checks run in the order they were added and stop at the first failure,
                        // so later checks do not run. An earlier rule therefore hides the messages
                        // of rules after it.
                        return message; // Return the error message.
                    }
                }
            }
            // An empty string rather than null keeps SetError's input consistent. It also means a
            // control with no registered checks gets its error cleared.
            return string.Empty; // Default return value.
        }

        /// <summary>
        /// Removes all validations from a given <paramref name="control"/>, deleting it from the dictionary of validations.
        /// </summary>
        /// <param name="control">The <see cref="Control"/> to have all validations removed from.</param>
        /// <remarks>
        /// This function does not remove the <c>Validating</c> event. This would have to be implemented manually.
        /// </remarks>
        public static void RemoveValidation(this Control control)
        {
            if (_validations.ContainsKey(control)) // If the given control is an existing key in the dictionary...
            {
                // Only the rules go. A Validating handler that is already attached stays, finds no
                // entry and sets an empty error, so the control can no longer show one.
                _validations.Remove(control); // Remove the key.
            }
        }

        /// <summary>
        /// Adds a validation function and its error message for a <paramref name="control"/> to the dictionary of validations.
        /// </summary>
        /// <param name="control">The <see cref="Control"/> that will run the validation functions when it's <c>Validating</c> event is triggered.</param>
        /// <param name="isValid">A function that will run when the <paramref name="control"/>'s <c>Validating</c> event is triggered.</param>
        /// <param name="message">Returned so that an <see cref="ErrorProvider"/> can show the message if validation commences and this <c>bool</c> ends up being <c>false</c>.</param>
        public static void AddValidation(this Control control, Func<bool> isValid, string message)
        {
            if (!_validations.ContainsKey(control)) // If the given control is not an existing key in the dictionary...
            {
                _validations.Add(control, new List<ValidationData>()); // Add a new key with an empty collection of validations.
                control.Disposed += (o, e) => control.RemoveValidation(); // A disposed control's rules go with it.
            }
            // The message is captured once and never changes; only isValid is evaluated again on
            // each Validating event.
            _validations[control].Add(new ValidationData(() => (isValid(), message))); // Add the new validation to it's collection of validations.
            // WinForms only raises Validating for a control whose CausesValidation is true, so
            // this is needed for the handler below to run.
            control.CausesValidation = true; // Set "CausesValidation" to true by default when adding a new validation.
            _errorProvider.SetIconAlignment(control, ErrorIconAlignment.MiddleRight); // Set the error symbol to the center right of the control by default when adding a new validation.
            // Pixels between the control's edge and the icon.
            _errorProvider.SetIconPadding(control, 2); // Prevent the error symbol from overlapping the control by default when adding a new validation.
            // The handler writes the first failing message, or an empty string when every check
            // passes, so the icon appears and disappears on each validation. An empty error
            // removes the ErrorProvider icon.
            control.Validating += (o, e) => { _errorProvider.SetError(control, GetValidationError(control)); }; // Add a "Validating" event to the given control by default when adding a new validation.
        }

        /// <summary>
        /// Adds a validation function returning both a validity flag and an error message for a <paramref name="control"/> to the dictionary of validations.
        /// </summary>
        /// <param name="control">The <see cref="Control"/> that will run the validation functions when it's <c>Validating</c> event is triggered.</param>
        /// <param name="isValid">A function that will run when the <paramref name="control"/>'s <c>Validating</c> event is triggered. See the remarks for the requirements of this function.</param>
        /// <remarks>
        /// This function requires the passed in <paramref name="isValid"/> function to return both a <c>bool</c> and a <c>string</c>. Here is an example of <paramref name="isValid"/> for a <see cref="TextBox"/>:
        /// <code>
        /// var isValid = () => {
        /// var isValid = !string.IsNullOrWhiteSpace(myTextBox.Text) && myTextBox.Text.Length >= 5; // Assign to a boolean isValid.
        /// var message = myTextBox.Enabled && string.IsNullOrWhiteSpace(myTextBox.Text) ? "...|!" : myTextBox.Text.Length < 5 ? "...|!" : string.Empty; // Assign to a string message.
        /// return (isValid, message); // Return a tuple containing a bool and a string.
        /// };
        /// </code>
        /// </remarks>
        public static void AddValidation(this Control control, Func<(bool isValid, string message)> isValid)
        {
            if (!_validations.ContainsKey(control)) // If the given control is not an existing key in the dictionary...
            {
                _validations.Add(control, new List<ValidationData>()); // Add a new key with an empty collection of validations.
                control.Disposed += (o, e) => control.RemoveValidation(); // A disposed control's rules go with it.
            }
            _validations[control].Add(new ValidationData(isValid)); // Add the new validation to it's collection of validations.
            control.CausesValidation = true; // Set "CausesValidation" to true by default when adding a new validation.
            _errorProvider.SetIconAlignment(control, ErrorIconAlignment.MiddleRight); // Set the error symbol to the center right of the control by default when adding a new validation.
            _errorProvider.SetIconPadding(control, 2); // Prevent the error symbol from overlapping the control by default when adding a new validation.
            // The same handler as the two-argument overload. The tuple's own message decides what
            // is shown, so a failing check that returns a blank message shows no icon.
            control.Validating += (o, e) => { _errorProvider.SetError(control, GetValidationError(control)); }; // Add a "Validating" event to the given control by default when adding a new validation.
        }

        /// <summary>
        /// Determines whether a given <paramref name="form"/> is valid based on the evaluation of the form's child controls.
        /// </summary>
        /// <param name="form">The <see cref="Form"/> to determine the valididty of.</param>
        /// <returns>A <see cref="bool"/> that is <c>true</c> if the form is valid, otherwise <c>false</c>.</returns>
        public static bool IsValid(this Form form)
        {
            // Only enabled children are validated. A disabled control keeps whatever error it last
            // had, and GetChildErrors below still counts it.
            form.ValidateChildren(ValidationConstraints.Enabled); // Run the form's enabled children's validations.
            // Counts errors over the whole control tree after validation, not just the controls
            // validated in this call.
            return form.GetChildErrors().Count <= 0; // If the amount of child errors is zero, the form is valid.
        }

        /// <summary>
        /// Determines whether a given <paramref name="control"/> is valid based on the evaluation of it's child controls. This does not trigger their validation events.
        /// </summary>
        /// <param name="control">The <see cref="Control"/> to determine the valididty of.</param>
        /// <returns>A <see cref="bool"/> that is <c>true</c> if the control is valid, otherwise <c>false</c>.</returns>
        public static bool IsValid(this Control control)
        {
            // Reads the errors left by the last Validating events, so a control that was never
            // left reports valid even if its rules would fail.
            return control.GetChildErrors().Count <= 0; // If the amount of child errors is zero, the control is valid.
        }

        /// <summary>
        /// Clears the error provider of all error messages and it's child controls. This also sets the <paramref name="control"/>'s error provider text to an empty string.
        /// </summary>
        /// <param name="control">The <see cref="Control"/> to clear all error messages from.</param>
        public static void Clear(this Control control)
        {
            // This clears the error of every control on the shared provider, not only this control
            // and its children. Recursing into each child calls it again.
            _errorProvider.Clear(); // Clear all errors.
            // Only registered controls can carry an error; see GetChildErrors for why others are left out.
            if (_validations.ContainsKey(control))
                _errorProvider.SetError(control, string.Empty); // Set the control/form's error to an empty string.
            if (control.HasChildren) // If the control has children...
            {
                foreach (System.Windows.Forms.Control child in control.Controls) // iterate through the children.
                {
                    Clear(child);
                }
            }
        }
    }
}
