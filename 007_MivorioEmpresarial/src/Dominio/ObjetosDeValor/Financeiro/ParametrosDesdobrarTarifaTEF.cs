namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.Financeiro
{
    /// <summary>
    /// Encapsula os parâmetros para Desdobramento da Tarifa da NSU Empresarial
    /// </summary>
    public class ParametrosDesdobrarTarifaTEF
    {
        /// <summary>
        /// Código do lançamento financeiro
        /// </summary>
        public long codigoLancamento { get; set; }

        /// <summary>
        /// Valor do Desdobramento
        /// </summary>
        public decimal valorDesdobramento { get; set; }

        /// <summary>
        /// Regime de Apuração onde o lancamento será desdobrado
        /// </summary>
        public int regimeApuracao { get; set; }

        /// <summary>
        /// Centro de Custo
        /// </summary>
        public int centroCusto { get; set; }

        /// <summary>
        /// Conta Gerencial
        /// </summary>
        public int contaGerencial { get; set; }

        /// <summary>
        /// Conta Corrente
        /// </summary>
        public int contaCorrente { get; set; }
    }
}
