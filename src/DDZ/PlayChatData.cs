/*
 * Plain data holder for one chat message to play: sender and seat, voice index, kind, text, voice
 * id and flags. It has no behaviour of its own.
 */
namespace DDZ
{
    public class PlayChatData
    {
        public int userId;
        public int chatSeatId;
        public int chatVoiceIndex;
        public int chatKindId;
        public string chatId;
        public bool isOldVersion;
        public bool isEmoji;
        public bool ignoreGender;
        public string text;
        public string voiceId;
        public bool isMagicChat;
        public int chatCount;
    }
}
