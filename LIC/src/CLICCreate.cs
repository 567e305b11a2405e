/*
 * Builds a license key from a numeric serial in four steps. It checks the serial's decimal length
 * and has the base class spread its 12 padded digits into a 20-character raw form with computed
 * check digits. It then scrambles that form with block additions and rotations keyed by its own
 * digits, and lowercases some letters. The scrambling is the exact reverse of the sequence in
 * CLICCertification.transrateLICToRowLIC, so the two must be changed together.
 */
using System;

namespace LIC{
	public class CLICCreate : CLICTransrateBase{
		private const int SERIAL_NUM_MAX  = 12;
		private const int SERIAL_NUM_MIN  = 10;

		/// <summary>
		/// Returns a 20-character key; a CLICException from validation or the base class passes
		/// through unchanged, and any other exception is wrapped in a new CLICException.
		/// </summary>
		public char[] createLIC(long inSerialNum){
			try{

				this.isSerialTrue(inSerialNum);

				// シリアルからLICの元となるLICを生成する
				char[] rowLRICKey = this.translateSerialToRowLIC(inSerialNum);

				// LICKEYの元となるLICを生成する
				char[] licKey     = this.transrateRowLICToLIC(rowLRICKey);
				// 大文字を小文字に変換する
				this.convertBigToSmall(licKey);

				return licKey;

			}catch(CLICException ex1){
				throw ex1;
			}catch(Exception ex){
				throw new CLICException("LISENCE CANNOT CREATE");
			}
		}
		/**
		 * LICKEYの元となるLICを生成する
		 */
		private char[] transrateRowLICToLIC(char[] inRowLICKey){
			// Works in place on the raw array. Each character read below as a table index or shift
			// count is still one of the original decimal digits when it is read. No step takes its
			// digit from the range it changes, and those positions are changed only by later
			// steps. So int.Parse succeeds and picks one of the ten mKEYList rows.
			char[] rowLicnseKy = inRowLICKey;

			// ブロック各に足し算を行う
			sum_block(rowLicnseKy,3,mKEYList[int.Parse(rowLicnseKy[8].ToString())]);
			sum_block(rowLicnseKy,3,mKEYList[int.Parse(rowLicnseKy[2].ToString())]);
			shiftOperator(rowLicnseKy,12 ,15 ,int.Parse(rowLicnseKy[8].ToString()));
			sum_block(rowLicnseKy,2,mKEYList[int.Parse(rowLicnseKy[4].ToString())]);
			sum_block(rowLicnseKy,2,mKEYList[int.Parse(rowLicnseKy[2].ToString())]);
			shiftOperator(rowLicnseKy,8,11,int.Parse(rowLicnseKy[4].ToString()));
			sum_block(rowLicnseKy,1,mKEYList[int.Parse(rowLicnseKy[1].ToString())]);
			sum_block(rowLicnseKy,1,mKEYList[int.Parse(rowLicnseKy[2].ToString())]);
			shiftOperator(rowLicnseKy,4,11,int.Parse(rowLicnseKy[0].ToString()));
			sum_block(rowLicnseKy,1,mKEYList[int.Parse(rowLicnseKy[1].ToString())]);
			sum_block(rowLicnseKy,2,mKEYList[int.Parse(rowLicnseKy[3].ToString())]);
			sum_block(rowLicnseKy,2,mKEYList[int.Parse(rowLicnseKy[2].ToString())]);
			sum_block(rowLicnseKy,3,mKEYList[int.Parse(rowLicnseKy[0].ToString())]);
			sum_block(rowLicnseKy,0,mKEYList[int.Parse(rowLicnseKy[16].ToString())]);
			
			// しふと操作を行う
			shiftOperator(rowLicnseKy,0 ,3  ,int.Parse(rowLicnseKy[18].ToString()));
			shiftOperator(rowLicnseKy,0 ,15 ,int.Parse(rowLicnseKy[19].ToString()));
			// ブロック演算を行う
			sum_block(rowLicnseKy,0,mKEYList[int.Parse(rowLicnseKy[16].ToString())]);
			sum_block(rowLicnseKy,1,mKEYList[int.Parse(rowLicnseKy[16].ToString())]);
			sum_block(rowLicnseKy,2,mKEYList[int.Parse(rowLicnseKy[18].ToString())]);
			sum_block(rowLicnseKy,3,mKEYList[int.Parse(rowLicnseKy[19].ToString())]);
			// しふと操作を行う
			shiftOperator(rowLicnseKy,0, 3,int.Parse(rowLicnseKy[16].ToString()));
			shiftOperator(rowLicnseKy,4, 7,int.Parse(rowLicnseKy[17].ToString()));
			shiftOperator(rowLicnseKy,8, 11,int.Parse(rowLicnseKy[18].ToString()));
			shiftOperator(rowLicnseKy,12 ,15 ,int.Parse(rowLicnseKy[19].ToString()));
			shiftOperator(rowLicnseKy,0 ,15 ,int.Parse(rowLicnseKy[17].ToString()));

			// 最終段の演算を行う
			sum_block(rowLicnseKy,4,mKEYList[0]);
			// しふと操作を行う
			shiftOperator(rowLicnseKy,0 ,19,SERIAL_NUM_MIN);
			
			return rowLicnseKy;
		}
		
		/**
		 * 引数の確認を行う
		 */
		private bool isSerialTrue(long inSerial){
			// Accepts serials whose decimal text is 10 to 12 characters long, which for positive
			// values means 1,000,000,000 to 999,999,999,999.
			string serialToString = inSerial.ToString();
			
			// 正常な要素が引数入っているかどうか　
			if(serialToString.Length > SERIAL_NUM_MAX || serialToString.Length < SERIAL_NUM_MIN )throw new CLICException("Input Length Is Wrong");
			for(int i = 0;i < serialToString.Length;i++){
				if(('0' > serialToString[0] && serialToString[0] > '9')){
					throw new CLICException("Arrow Input Is Number Only");
				}
			}
			return true;
		}
		/**
		 * 文字列の大文字を小文字に変換する
		 */
		private void convertBigToSmall(char[] LICKey){
			// Lowercases only A–K and M–O, leaving L and P–Z uppercase; verification uppercases
			// the whole key again, so the mix does not affect the check.
			for(int i = 0;i < LICKey.Length;i++){
				if(LICKey[i] >= 'A' && LICKey[i] <= 'K' ||LICKey[i] >= 'M' && LICKey[i] <= 'O'){
					LICKey[i] = LICKey[i].ToString().ToLower().ToCharArray()[0];
				}
			}
		}
	}
}
