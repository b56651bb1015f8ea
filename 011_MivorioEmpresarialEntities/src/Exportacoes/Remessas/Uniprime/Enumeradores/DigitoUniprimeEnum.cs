namespace Mivorio.Empresarial.Entities.Exportacoes.Remessas.Uniprime.Enumeradores
{
    /// <summary>
    /// Existem 3 tipos de tributos em 2 bancos diferentes
    /// O Unibanco tem 'U' para DAS, 'T' para tributos e 's' para simples nacional
    /// O Uniprime não possui, porém sabe-se que D também é utilizado para àguas e esgoto
    /// </summary>
    public enum DigitoUniprimeEnum
    {
        /// <summary>
        /// Pagamento de tributos
        /// </summary>
        P = 1
    }
}
