namespace Mivorio.Empresarial.Utilitarios.Enums.QRCode
{
    /// <summary>
    /// Levels ordered from lowest to highest correction, implicit values 0 to 3.
    /// </summary>
    public enum ENivelCorrecaoQrCode
    {
        Baixo,
        Medio,
        Quartil,
        Alto,
        // Callers also name the medium level by its letter.
        M = Medio
    }
}
