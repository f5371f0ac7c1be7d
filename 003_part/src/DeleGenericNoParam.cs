public delegate void DeleGenericNoParam();
