/*
 * Declares a delegate type that takes an encrypt flag and a byte buffer and returns bytes.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi
{
    public delegate byte[] BufferEncrypter(bool encrypt, byte[] data);
}
