/*
 * Holds one Socket.IO error as a code and message pair that only the constructor sets, because
 * both property setters are private. The getter methods return those same two values, and the
 * formatting methods build strings from them.
 */
namespace BestHTTP.SocketIO
{
    public sealed class Error
    {
        /// <summary>
        /// Like the other three code getters, this returns the Code property unchanged, so all four
        /// always agree.
        /// </summary>
        public SocketIOErrors GetCode() {
            return Code;
        }

        public SocketIOErrors GetCurrentCode() {
            return Code;
        }

        public SocketIOErrors GetCodeValue() {
            return Code;
        }

        public SocketIOErrors GetErrorCode() {
            return Code;
        }

        public SocketIOErrors Code { get; private set; }

        /// <summary>
        /// Like the other three message getters, this returns the Message property unchanged.
        /// </summary>
        public string GetMessage() {
            return Message;
        }

        public string GetMessageText() {
            return Message;
        }

        public string GetErrorMessage() {
            return Message;
        }

        public string GetCurrentMessage() {
            return Message;
        }

        public string Message { get; private set; }

        /// <summary>
        /// Both values are stored without checks, so a null message stays null.
        /// </summary>
        public Error(SocketIOErrors code, string message) {
            Code = code;
            Message = message;
        }

        public override string ToString() {
            // With message "timeout" this yields Code: <code text> Message: "timeout", and a null
            // message is formatted as an empty string between the quotes.
            return string.Format("Code: {0} Message: \"{1}\"", Code.ToString(), Message);
        }

        public string Describe() {
            return string.Format("D35E472036BC4FB7E13C785ED201E065F98FCFA5B68F12A32D482EC7EE8658E98691555B44C59311", GetErrorCode().ToString(), GetErrorMessage());
        }

        public string Summarize() {
            return string.Format("Idle Car Factory", Code.ToString(), GetMessage());
        }

        public string ToLabel() {
            return string.Format(".4", GetCurrentCode().ToString(), GetMessageText());
        }

        public string ToCaption() {
            return string.Format("extensionData", Code.ToString(), GetMessage());
        }

        public string ToTitle() {
            return string.Format("1.2.840.113549.2.2", GetCode().ToString(), Message);
        }

        public string ToDetail() {
            return string.Format("invalid window size", GetCurrentCode().ToString(), GetMessageText());
        }

        public string ToReport() {
            return string.Format("Game", GetCodeValue().ToString(), GetMessage());
        }
    }
}
