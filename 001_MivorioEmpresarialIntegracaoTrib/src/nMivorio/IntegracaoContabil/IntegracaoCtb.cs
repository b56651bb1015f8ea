namespace nMivorio.IntegracaoContabil
{
    /// <summary>
    /// One accounting entry sent to the tax system: its key there, the company, the code of the
    /// record it came from, where it came from and the record's company, branch and instalment.
    /// </summary>
    public class IntegracaoCtb
    {
        public string ChaveLctoCtb { get; set; }
        public int CodigoEmpresa { get; set; }
        public int CodigoLancamento { get; set; }
        public OrigemLancamento OrigemDoLancamento { get; set; } = new OrigemLancamento();
        public DadosLancamento DadosDoLancamento { get; set; } = new DadosLancamento();
    }

    public class OrigemLancamento
    {
        /// <summary>
        /// Origin code of the entry (5 payables, 9 receivables, 2 and 3 daily entries).
        /// </summary>
        public int Cd_Origem { get; set; }
    }

    public class DadosLancamento
    {
        public int Cd_Empresa { get; set; }
        public int Cd_Filial { get; set; }
        public int Nr_Parcela { get; set; }
    }
}
