namespace Mivorio.Empresarial.Entities.Cereais.Contratos.Enum
{
    /// <summary>
    /// Weighing ticket status codes as stored; 3 and 4 are not used here.
    /// </summary>
    public enum StatusTicketPesagem
    {
        /// <summary>
        /// Ticket é o ticket normal, os ticket od tipo à faturar são 
        /// os que estamos lançando para gerar faturamento
        /// </summary>
        Pendente = 1,
        Faturado = 2,
        Reprovado = 5,
    }
}
