namespace Results.Output.Printers
{
	public enum BarcodeType
	{
        None = 0,
		Code_128_Horizontally = 1,
        Code_128_Vertically = 2,
        QR_Code = 3,
        /// <summary>
        /// Types from here on are not drawn by the label printers.
        /// </summary>
        Mail_Program = 4,
        /// <summary>
        /// Count includes None and must stay last when a barcode type is added.
        /// </summary>
        Count = 5
	}
}
