/*
 * Keeps the state of one firmware upgrade: the running bank, the bank that receives the image, a
 * set-up flag and the image size. Assigning UpgradeImageSize is the only way TotalPackets,
 * PaddingSize and TotalSize change, so those read-only values stay at zero until the size is set.
 */
namespace DUCX.Configuration
{
    class DFUconfig
    {
        private enum FLASH
        {
            WRITE_SIZE = 2,
            MESSAGE_SIZE = 128
        };

        private const uint PADDING_ALIGNMENT = 4;

        public bool Initialised
        {
            get { return prvInitialised; }
            set { prvInitialised = value; }
        }

        public byte CurrentBank
        {
            get { return prvCurrentBank; }
            set { prvCurrentBank = value; }
        }

        public byte UpgradeBank
        {
            get { return prvUpgradeBank; }
            set { prvUpgradeBank = value; }
        }

        public ushort MessageSize
        {
            // Fixed at 128 bytes; the packet count below divides by this value.
            get { return (ushort)FLASH.MESSAGE_SIZE; }
        }

        public uint TotalPackets
        {
            get { return prvTotalPackets; }
        }

        public uint UpgradeImageSize
        {
            get { return prvUpgradeImageSize; }
            set
            {
                prvUpgradeImageSize = value;

                // Packets are the image size divided by MessageSize, rounded up: 1001 bytes is 7
                // full packets of 128 plus one of 105, so 8; a size of 0 gives 0 packets.
                if (prvUpgradeImageSize % MessageSize == 0)
                    prvTotalPackets = prvUpgradeImageSize / MessageSize;
                else
                    prvTotalPackets = prvUpgradeImageSize / MessageSize + 1;

                // Padding lifts the size to the next multiple of 4: 1001 % 4 = 1 gives padding 3
                // and TotalSize 1004, while 1000 gives 0. TotalPackets is counted on the unpadded
                // size.
                if (prvUpgradeImageSize % PADDING_ALIGNMENT != 0)
                    prvPaddingSize = PADDING_ALIGNMENT - (prvUpgradeImageSize % PADDING_ALIGNMENT);
                else
                    prvPaddingSize = 0;

                prvTotalSize = prvUpgradeImageSize + prvPaddingSize;
            }
        }

        public uint TotalSize
        {
            get { return prvTotalSize; }
        }

        public uint PaddingSize
        {
            get { return prvPaddingSize; }
        }

        #region Private members
        private bool prvInitialised = false;
        private byte prvCurrentBank = 0;
        private byte prvUpgradeBank = 0;
        private uint prvUpgradeImageSize = 0;
        private uint prvTotalSize = 0;
        private uint prvPaddingSize = 0;
        private uint prvTotalPackets = 0;
        #endregion
    }
}
