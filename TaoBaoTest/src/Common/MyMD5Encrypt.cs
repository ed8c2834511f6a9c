/*
 * Turns a string into a hexadecimal digest. Each DoEncrypt call rebuilds the shared static Key:
 * Inti fills it with the first 512 primes, AddPassWord overlays Password's characters, the input
 * is XORed in, RndSwap permutes it by input length, and halving XOR folds squeeze all 512 entries
 * into 16 words written as hex.
 */
using System;

namespace Common

{
    /// <summary>
    /// 压缩加密类
    /// </summary>
    class MyMD5Encrypt
    {
        /// <summary>
        /// Rebuilt by Inti on each DoEncrypt call.
        /// </summary>
        private static ushort[] Key;
        private static ushort Num = 512;    //扰乱变换次数
        private static string Password = "";

        //初始化序列
        private static void Inti()
        {
            //定义素数，存放在Key[]之中
            ushort Count = 1;
            ushort Start;
            Key = new ushort[Num];    //序列建立，存512个数
            Key[0] = 2;   //加入2，从3开始

            for (Start = 3; Start <= 0xFFFF; )  //65535
            {
                bool isContinue = true;
                // Trial division from 3 to Start/2 is enough because only odd candidates reach it;
                // the outer loop ends through the Count check once 512 primes are stored.
                for (ushort i = 3; i <= (Start / 2); i++)
                {
                    if ((Start % i) == 0)
                    {
                        isContinue = false;
                        break;
                    }
                }

                if (isContinue)
                {
                    Key[Count] = Start;
                    Count++;
                }

                //跳过偶数
                Start += 2;

                if (Count >= Num)
                    break;
            }
        }

        //把密码存入序列前半部
        private static void AddPassWord()
        {
            char[] TempChar = Password.ToCharArray();
            for (int i = 0; i < TempChar.Length; i++)
            {
                Key[i] = (ushort)(TempChar[i]);
            }
        }

        //扰乱变换
        private static void RndSwap(ushort RndNum)
        {
            int Offset;     //偏移
            ushort TempValue;
            RndNum %= Num;

            for (int i = 0; i < Num; i++)
            {
                // The partner depends on the entry's current value, so earlier swaps change later
                // partners; e.g. Key[0]=2, i=0, RndNum=5 swaps slots 0 and 7.
                Offset = (Key[i] + i + RndNum) % Num;

                TempValue = Key[i];
                Key[i] = Key[Offset];
                Key[Offset] = TempValue;
            }
        }

        //进行加密处理
        public static string DoEncrypt(string Proclaimed)
        {
            string strReturn = "";
            //取得待加密字符串的长度、用明文初始化密钥
            char[] InChar = Proclaimed.ToCharArray();
            Inti();
            AddPassWord();

            //明文分组xor操作
            if (InChar.Length > Num)
            {
                // With 600 characters, i runs 0..87 and InChar[i] ^= InChar[512+i].
                for (int i = 0; i < InChar.Length - Num; i++)
                {
                    // 超出 Num 的字符依次折入前 Num 个字符
                    InChar[i % Num] = (char)(InChar[i % Num] ^ InChar[Num + i]);
                }
            }

            //密钥与明文xor操作
            for (int i = 0; i < (InChar.Length < Num ? InChar.Length : Num); i++)
            {
                Key[i] = (ushort)(Key[i] ^ InChar[i]);
            }


            //扰乱变换
            RndSwap((ushort)Proclaimed.Length);

            //密钥折半打乱
            for (int i = 0; i < Num / 2; i++)
            {
                // Folds go 512→256→128→64→32→16, leaving each output word the XOR of the 32
                // entries that share its index mod 16.
                Key[i] = (ushort)(Key[i] ^ Key[Num / 2 + i]);
            }

            for (int i = 0; i < Num / 4; i++)
            {
                Key[i] = (ushort)(Key[i] ^ Key[Num / 4 + i]);
            }

            for (int i = 0; i < Num / 8; i++)
            {
                Key[i] = (ushort)(Key[i] ^ Key[Num / 8 + i]);
            }

            for (int i = 0; i < Num / 16; i++)
            {
                Key[i] = (ushort)(Key[i] ^ Key[Num / 16 + i]);
            }

            for (int i = 0; i < Num / 32; i++)
            {
                Key[i] = (ushort)(Key[i] ^ Key[Num / 32 + i]);
            }

            //获取密钥结果集
            for (int i = 0; i < 16; i++)
            {
                // No zero padding (10 gives "a"), so the output is 16 to 64 characters long.
                strReturn += Convert.ToString(Key[i], 16);
            }
            return strReturn;
        }
    }

}
