namespace Mivorio.Empresarial.Design.Tecnologia.Entidades
{
    /// <summary>
    /// Passed to a "may I change this?" event; the subscriber answers through Sucesso.
    /// </summary>
    public class ConfirmacaoEvento
    {
        public bool Sucesso { get; set; }
    }
}
