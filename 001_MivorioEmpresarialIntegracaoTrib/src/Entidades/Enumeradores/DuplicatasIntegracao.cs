namespace Mivorio.Empresarial.IntegracaoTributario.Entidades.Enumeradores
{
    /// <summary>
    /// Valor de NR_IMPORTAR_DUPLICATAS da empresa (0 = não integra duplicatas).
    /// </summary>
    public enum DuplicatasIntegracao
    {
        IntegrarApenasPagar = 1,
        IntegrarApenasReceber = 2,
        IntegrarContasSeparadas = 3
    }
}
