/*
 * Holds the machinery shared by key creation and key checking. translateSerialToRowLIC builds a
 * 20-character raw form of decimal digits: 12 serial digits at fixed positions and 8 check digits
 * derived from the digit sum. shiftOperator rotates a slice in place. sum_block and subs_block add
 * or subtract a 4-character row of mKEYList to one of five 4-character blocks, digit by digit in
 * base 36. Subtraction and negative rotation exactly undo addition and positive rotation, which is
 * what lets verification reverse creation.
 */
using System;

namespace LIC{
	public class CLICTransrateBase{

		/// <summary>
		/// Ten rows of four characters; callers pick a row with int.Parse of one key character, so
		/// the index is 0–9, and a letter throws before any indexing.
		/// </summary>
		protected char[][] mKEYList = new char[][]{
			"9A2V".ToCharArray(),
			"2FDJ".ToCharArray(),
			"BHQI".ToCharArray(),
			"HJSA".ToCharArray(),
			"73MW".ToCharArray(),
			"JI3S".ToCharArray(),
			"APOY".ToCharArray(),
			"KHA2".ToCharArray(),
			"L78X".ToCharArray(),
			"30Y8".ToCharArray() };

		/// <summary>
		/// Twenty '*' placeholders; each slot still '*' after the serial is placed gets a check
		/// digit.
		/// </summary>
		private const string FORMAT_LIC    = "********************";
		private const int    ASCII_0       = 48;
		private const int    ASCII_A       = 65;
		private const int    ORIGINAL_N_SINHOU = 36;
		private const int    BORDER_NUM_ALP = 10;
		private const int	 SERIAL_NUM_MAX = 12;
		private const int	 BLOCK_NUM_MAX  = 5;
		private const int	 BLOCK_MEMBER_NUM_MAX = 4;


		/**
		 * シリアルナンバーからLIC生成元となるLICを生成する
		 */
		protected char[] translateSerialToRowLIC(long inSerialNum){
			try{
				string serialConvertToString = null;
				char[] rowLicseneKEY           = FORMAT_LIC.ToCharArray();

				// 引数がシリアルの最大桁数よりジャなければ「0」で補間する
				for(int i = SERIAL_NUM_MAX - inSerialNum.ToString().Length;i > 0; i--){
					serialConvertToString += "0";
				}
				serialConvertToString += inSerialNum.ToString();

				// シリアルから順番に抜き取ってLICキーに代入する
				rowLicseneKEY[11]  = serialConvertToString[0];
				rowLicseneKEY[10 ] = serialConvertToString[1];
				rowLicseneKEY[5 ]  = serialConvertToString[2];
				rowLicseneKEY[6 ]  = serialConvertToString[3];
				rowLicseneKEY[7 ]  = serialConvertToString[4];
				rowLicseneKEY[13]  = serialConvertToString[5];
				rowLicseneKEY[14]  = serialConvertToString[6];
				rowLicseneKEY[15]  = serialConvertToString[7];
				rowLicseneKEY[9 ]  = serialConvertToString[8];
				rowLicseneKEY[3 ]  = serialConvertToString[9];
				rowLicseneKEY[2 ]  = serialConvertToString[10];
				rowLicseneKEY[17]  = serialConvertToString[11];

				// 残り余りなしの桁を計算して代入する
				for(int i = rowLicseneKEY.Length - 1;i >= 0;i--){
					if(rowLicseneKEY[i] == '*'){
						calucPartOfRowLicenseKey(rowLicseneKEY,i);
					}
				}

				return rowLicseneKEY;

			}catch(Exception ex){
				throw new CLICException("error : translateSerialToRowLIC(long inSerialNum)");
			}

		}
		/**
		 * LICの余り計算
		 */
		private void calucPartOfRowLicenseKey(char[] inRowLicensekey,int calucPoint){
			try{
				int sum    = 0;
				int member = 0;
				for(int i = 0;i < inRowLicensekey.Length;i++){
					if(int.TryParse(inRowLicensekey[i].ToString(),out member)){
						sum += member;
					}
				}

				// Gives a single digit 0–9; e.g. a digit sum of 10 gives (int)(17.0 + 1) % 10 = 8.
				inRowLicensekey[calucPoint] = Convert.ToString((int)(sum * 1.7 + 1) % BORDER_NUM_ALP).ToCharArray()[0];

			}catch(Exception ex){
				throw new CLICException("error : calucPartOfRowLicenseKey(char[] inRowLicensekey, int calucPoint)");
			}

		}

		/**
		 * 和が36進数のスカラー演算
		 * 
		 * +の演算結果が36以上の場合は0~Zの範囲にする
		 */
		private char summeryOperator(char inNumA,char inNumB){
			try{
				int NumA   = inNumA;
				int NumB   = inNumB;
				int result = 0;
				
				//36進数の数字のASCII変換を行う
				if(ASCII_0 <= NumA && NumA <= '9'){
					NumA -= ASCII_0;
				}else if(ASCII_A <= NumA && NumA <= 'Z'){
					NumA -= ASCII_A;
					NumA += BORDER_NUM_ALP;
				}
				
				if(ASCII_0 <= NumB && NumB <= '9'){
					NumB -= ASCII_0;
				}else if(ASCII_A <= NumB && NumB <= 'Z'){
					NumB -= ASCII_A;
					NumB += BORDER_NUM_ALP;
				}
				
				//和を算出し
				result = NumA + NumB;
				// Two base-36 digits sum to at most 70, so one subtraction wraps it; e.g. 'Z' +
				// '2' is 35 + 2 = 37, which becomes 1 and returns '1'.
				if(result >= ORIGINAL_N_SINHOU)result-=ORIGINAL_N_SINHOU;
				if(result < BORDER_NUM_ALP){
					result += ASCII_0;
				}else{
					result += ASCII_A;
					result -= BORDER_NUM_ALP;
				}
				
				//戻り値に変換する
				return Convert.ToChar(result);

			}catch(Exception ex){
				throw new CLICException("error : summeryOperator(char inNumA, char inNumB)");
			}

		}
		/**
		 * 差が36進数のスカラー演算
		 * 
		 * 演算結果が-の場合は0~Zの範囲となるようにする
		 */
		private char subtractOperator(char inNumA,char inNumB){
			try{
				
				int NumA = inNumA;
				int NumB = inNumB;
				int result = 0;
				
				//36進数の文字をASCII変換する。
				if(ASCII_0 <= NumA && NumA <= '9'){
					NumA -= ASCII_0;
				}else if(ASCII_A <= NumA && NumA <= 'Z'){
					NumA -= ASCII_A;
					NumA += BORDER_NUM_ALP;
				}
				
				if(ASCII_0 <= NumB && NumB <= '9'){
					NumB -= ASCII_0;
				}else if(ASCII_A <= NumB && NumB <= 'Z'){
					NumB -= ASCII_A;
					NumB += BORDER_NUM_ALP;
				}
				
				//演算を行う
				result = NumA - NumB;
				// E.g. 'A' - 'B' is 10 - 11 = -1, which becomes 35 and returns 'Z'.
				if(result < 0)result += ORIGINAL_N_SINHOU;
				
				//表示する為にchar型に戻しリターンする。
				if(result < BORDER_NUM_ALP ){
					result += ASCII_0;
				}else{
					result += ASCII_A;
					result -= BORDER_NUM_ALP;
				}
				
				//戻り値にする
				return Convert.ToChar(result);

			}catch(Exception ex){
				throw new CLICException("error : substractOperator(char inNumA, char inNumB)");
			}

		}
		/**
		 * ビットシフト操作を行う。
		 * 
		 * シフト方向は正の場合は右で負の場合は左となる
		 */
		protected void shiftOperator(char[] ioRowRicenseKEY ,int startNum ,int endNum ,int shiftNum){
			// Rotates ioRowRicenseKEY[startNum..endNum] in place, one position per pass. With a
			// positive count each char moves to the next lower index and the first wraps to the
			// end, so "ABCD" by 1 becomes "BCDA". A negative count moves the other way ("ABCD" by
			// -1 becomes "DABC"), so rotating by -n undoes n over the same range, and zero changes
			// nothing.
			try{
				char saveNum = '\0';
				
				// シフトの符号によってシフトの方向を変える
				if(shiftNum > 0){//　シフトが右方向のばあい
					for(int i = 0;i < shiftNum;i++){
						for(int j = startNum;j <= endNum;j++){
							if(j == startNum){
								saveNum = ioRowRicenseKEY[j];
							}else if(j == endNum){
								ioRowRicenseKEY[j-1] = ioRowRicenseKEY[(j)];
								ioRowRicenseKEY[j  ] = saveNum;
							}else{
								ioRowRicenseKEY[j-1] = ioRowRicenseKEY[(j)];
							}
						}
					}
				}else if(shiftNum < 0){//シフトが左方向の場合
					shiftNum = -shiftNum;
					for(int i = 0; i < shiftNum; i++){
						for(int j = endNum;j >= startNum;j--){
							if(j == endNum){
								saveNum = ioRowRicenseKEY[j];
							}else if(j == startNum){
								ioRowRicenseKEY[j+1] = ioRowRicenseKEY[j];
								ioRowRicenseKEY[j  ] = saveNum;
							}else{
								ioRowRicenseKEY[j+1] = ioRowRicenseKEY[j];
							}
						}
					}
				}

			}catch(Exception ex){
				throw new CLICException("shiftOperator(char[] ioRowRicenseKEY, int startNum, int endNum, int shiftNum)");
			}

		}
		/**
		 * LICKeyを分割して足し算をする
		 */
		protected void sum_block(char[] LICKey,int block,char[] Key){
			try{
				// Block b covers positions 4b to 4b+3, so block 4 is positions 16–19; Key supplies
				// one character for each of the four positions.
				for(int i = 0;i < BLOCK_MEMBER_NUM_MAX;i++){
					int point      = BLOCK_MEMBER_NUM_MAX * block + i;
					LICKey[point]  = this.summeryOperator(LICKey[point] , Key[i]);
				}

			}catch(Exception ex){
				throw new CLICException("sum_block(char[] LICKey, int block, char[] Key)");
			}
		}
		/**
		 * LICKeyを分割して引き算をする
		 */
		protected void subs_block(char[] LICKey,int block,char[] Key){
			try{
				// Per-position inverse of sum_block: subtracting the same row restores the block.
				for(int i = 0;i < BLOCK_MEMBER_NUM_MAX;i++){
					int point      = BLOCK_MEMBER_NUM_MAX * block + i;
					LICKey[point]  = this.subtractOperator(LICKey[point] , Key[i]);
				}

			}catch(Exception ex){
				throw new CLICException("subs_block(char[] LICKey, int block, char[] Key)");
			}

		}
	}
}
