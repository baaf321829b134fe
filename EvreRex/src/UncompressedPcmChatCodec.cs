/*
 * Pass-through codec: Encode copies exactly length bytes from offset into a new array, so the
 * result stays valid when the caller reuses its buffer; Dispose has nothing to release.
 */
using System;
using NAudio.Wave;

namespace EvreRex
{
    /// <summary>
    /// 不压缩的PCM: 16000Hz, 16位, 单声道, 每20毫秒640字节, 正好一个音频数据包
    /// </summary>
    class UncompressedPcmChatCodec : INetworkChatCodec
    {
        public WaveFormat RecordFormat { get; } = new WaveFormat(16000, 16, 1);

        public byte[] Encode(byte[] data, int offset, int length)
        {
            byte[] encoded = new byte[length];
            Array.Copy(data, offset, encoded, 0, length);
            return encoded;
        }

        public void Dispose()
        {
        }
    }
}
