namespace Mivorio.TEF.Entidades.Base
{
    /// <summary>
    /// What the card processor returns for an operation: its NSUs and the receipt it printed.
    /// </summary>
    public class InformacoesTransacao
    {
        public string Nsu { get; set; }
        public string NsuHost { get; set; }
        public string ReciboOperadora { get; set; }
    }
}
