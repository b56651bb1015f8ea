/*
 * Links one accounting entry to a Q100 record in the Firebird database. IntegrarQ100 maps the
 * entry's origin code to a lookup query and runs it on the enterprise repository, which returns
 * bank account, property, Bacen code, document and CPF/CNPJ. The CPF/CNPJ then finds the PESSOA
 * code in Firebird, and that person is created first if absent. The filled data is written with
 * one UPDATE OR INSERT into LCTOCTBQ100. Both repositories come from IntegracaoModel, and values
 * are placed straight into the SQL text, with strings passed through EscaparTexto first.
 */
using Mivorio.Empresarial.Entities.Entidades;
using Mivorio.Empresarial.IntegracaoTributario.Entidades;
using Mivorio.Empresarial.IntegracaoTributario.Enumeradores;
using Mivorio.Empresarial.Repositorio;
using System.Linq;
using System.Text;
using nMivorio.IntegracaoContabil;

namespace Mivorio.Empresarial.IntegracaoTributario.ContextoIntegracao
{
    using Entidade = Mivorio.Empresarial.Entities.Entidades.Entidade;
    /// <summary>
    /// Keeps no state of its own; it works only through the repositories and values held by
    /// IntegracaoModel.
    /// </summary>
    public class IntegracaoLancamentoQ100 : IntegracaoModel
    {
        public IntegracaoLancamentoQ100(
                                        RepositorioBase repositorioBaseSql, 
                                        RepositorioBase repositorioBaseFireBird, 
                                        int codigoEmpresa, 
                                        int codigoFilial, 
                                        int codigoUsuario, 
                                        string codigoSessao, 
                                        TipoIntegracao tipoIntegracao) : base(repositorioBaseSql, repositorioBaseFireBird, codigoEmpresa, codigoFilial, codigoUsuario, codigoSessao, tipoIntegracao)
        {
        }

        /// <summary>
        /// Builds the DadosIntegracaoQ100 for one entry. The origin-specific query fills the row,
        /// and this method then sets entry key, company, launch type and person code. It may also
        /// change Cd_Origem on the entry passed in.
        /// </summary>
        private DadosIntegracaoQ100 PopularDadosIntegracaoFiscalQ100(IntegracaoCtb lancamento)
        {
            // Origin 6 is rewritten in place to ContasAReceber (9), so it takes the receivables
            // query and the caller's entry still holds 9 afterwards.
            if (lancamento.OrigemDoLancamento.Cd_Origem == 6)
                lancamento.OrigemDoLancamento.Cd_Origem = (int)OrigemIntegracaoQ100.ContasAReceber;
            
            // Enum.ToObject accepts any int, so a code missing from the enum still converts and
            // later falls to the default daily-entry query.
            var origem = (OrigemIntegracaoQ100)System.Enum.ToObject(typeof(OrigemIntegracaoQ100), lancamento.OrigemDoLancamento.Cd_Origem);

            var integracaoQ100 = _repositorioEmpresarial.BuscarPorQuery<DadosIntegracaoQ100>(RetornaSqlBuscaLancamento(origem, lancamento));
            // This lookup needs the CPF/CNPJ read by the query above, so the two calls must keep
            // this order.
            var codPessoa = _repositorioFirebird.BuscarPorQuery<string>(RetornarSqlBuscaCodigoPessoa(integracaoQ100.CpfCnpjCliente));

            integracaoQ100.ChaveLancamentoContabil = lancamento.ChaveLctoCtb;
            integracaoQ100.CodigoEmpresa = lancamento.CodigoEmpresa;
            // Example: origin 9 or 3 gives 1, while 5, 2 or any other value gives 2.
            integracaoQ100.TipoLancamento = (origem == OrigemIntegracaoQ100.ContasAReceber || origem == OrigemIntegracaoQ100.LancamentoDiarioEntrada) ? 1 : 2;
            // A null result means no PESSOA row has this CPF/CNPJ, so one is inserted and its code
            // is read back.
            integracaoQ100.CodigoPessoa = codPessoa ?? CadastrarPessoaTributario(integracaoQ100.CpfCnpjCliente);
                
            return integracaoQ100;
        }

        /// <summary>
        /// Only payables (5) and receivables (9) have their own queries; daily exit, daily entry
        /// and every other value use the daily-entry query.
        /// </summary>
        private string RetornaSqlBuscaLancamento(OrigemIntegracaoQ100 origem, IntegracaoCtb lancamento)
        {
            switch (origem)
            {
                case OrigemIntegracaoQ100.ContasAPagar:
                    return RetornarSqlBuscarBaixasAPagar(lancamento);
                case OrigemIntegracaoQ100.ContasAReceber:
                    return RetornarSqlBuscarBaixasReceber(lancamento);
                default:
                    return RetornarSqlBuscaLancamentoDiario(lancamento);
            }
        }

        /// <summary>
        /// Reads the daily bank entry whose CD_LANCAMENTO equals the entry's CodigoLancamento. The
        /// branch join uses company and branch from DadosDoLancamento, and the property must have
        /// CD_VINCULADO set or no row comes back. TipoDocumento takes the invoice code, or the
        /// purchase entry code when that is null.
        /// </summary>
        private string RetornarSqlBuscaLancamentoDiario(IntegracaoCtb lancamento)
        {
            StringBuilder str = new StringBuilder();

            str.AppendLine("SELECT TBL_FINANCEIRO_CONTA_CORRENTE.CD_VINCULADO As CodigoContaBancaria,");
            str.AppendLine("        TBL_CLIENTES_INSCRICOES_PRODUTOR.CD_VINCULADO As CodigoImovel,");
            // A null Bacen code is read as 0, which later decides the ORIGEMRECURSO value.
            str.AppendLine("        ISNULL( TBL_FINANCEIRO_CONTA_CORRENTE.CD_BACEN,0) As CodigoBacen,");
            str.AppendLine("        TBL_ENTIDADES.NR_CPFCNPJ As CpfCnpjCliente,");
            str.AppendLine("        ISNULL(TBL_FINANCEIRO_CONTA_CORRENTE_LANCAMENTOS_DIARIOS.CD_NOTA_FATURAMENTO, TBL_FINANCEIRO_CONTA_CORRENTE_LANCAMENTOS_DIARIOS.CD_ENTRADA_COMPRA) As TipoDocumento,");
            str.AppendLine("        TBL_EMPRESAS_FILIAIS.CD_ENTIDADE As CodigoPessoa");
            str.AppendLine("FROM TBL_FINANCEIRO_CONTA_CORRENTE_LANCAMENTOS_DIARIOS");
            str.AppendLine("INNER JOIN TBL_FINANCEIRO_CONTA_CORRENTE ON TBL_FINANCEIRO_CONTA_CORRENTE_LANCAMENTOS_DIARIOS.CD_CONTA_CORRENTE = TBL_FINANCEIRO_CONTA_CORRENTE.CD_CONTA_CORRENTE");
            str.AppendLine($"INNER JOIN TBL_EMPRESAS_FILIAIS ON TBL_EMPRESAS_FILIAIS.CD_EMPRESA = {lancamento.DadosDoLancamento.Cd_Empresa} ");
            str.AppendLine($"AND TBL_EMPRESAS_FILIAIS.CD_FILIAL = {lancamento.DadosDoLancamento.Cd_Filial}");
            str.AppendLine("INNER JOIN TBL_CLIENTES_INSCRICOES_PRODUTOR ON TBL_EMPRESAS_FILIAIS.CD_ENTIDADE = TBL_CLIENTES_INSCRICOES_PRODUTOR.CD_ENTIDADE");
            str.AppendLine("INNER JOIN TBL_ENTIDADES ON TBL_FINANCEIRO_CONTA_CORRENTE_LANCAMENTOS_DIARIOS.CD_ENTIDADE = TBL_ENTIDADES.CD_ENTIDADE");
            str.AppendLine($"WHERE TBL_FINANCEIRO_CONTA_CORRENTE_LANCAMENTOS_DIARIOS.CD_LANCAMENTO = {lancamento.CodigoLancamento}");
            str.AppendLine("AND TBL_CLIENTES_INSCRICOES_PRODUTOR.CD_VINCULADO IS NOT NULL");
            return str.ToString();
        }

        /// <summary>
        /// Finds the Firebird municipality by RAIS code and state abbreviation; the abbreviation is
        /// escaped before it is quoted.
        /// </summary>
        private int RetornarCodigoMunicipioTributario(int codigoRais, string uf)
        {
            return _repositorioFirebird.BuscarPorQuery<int>($"SELECT CODIGOMUNIC FROM MUNICIPIO WHERE (CODIGORAIS = {codigoRais}) AND SIGLAESTADO = '{EscaparTexto(uf)}'");
        }

        /// <summary>
        /// Creates the PESSOA row for a CPF/CNPJ from the enterprise entity with that number and
        /// from its city. Arguments are evaluated before ExecutarComando runs, so MAX(CODIGOPESSOA)
        /// and the municipality are read first, and the new row gets the maximum plus one: with a
        /// maximum of 41 the person is stored as 42. The code is then read back by CPF/CNPJ instead
        /// of being returned from the computed number.
        /// </summary>
        private string CadastrarPessoaTributario(string cpfCnpj)
        {
            var entidade = _repositorioEmpresarial.BuscarPorQueryGerador<Entidade>("NR_CPFCNPJ = '" + EscaparTexto(cpfCnpj) + "'");
            var cidade = _repositorioEmpresarial.BuscarPorQueryGerador<Cidade>(entidade.CodigoCidade);

            _repositorioFirebird.ExecutarComando(RetornarFireBirdInsercaoPessoa(entidade, _repositorioFirebird.BuscarPorQuery<int>("SELECT MAX(CODIGOPESSOA) FROM PESSOA"),
                                                                                cidade, RetornarCodigoMunicipioTributario(cidade.CodigoRais, cidade.UF)));
            return _repositorioFirebird.BuscarPorQuery<string>(RetornarSqlBuscaCodigoPessoa(cpfCnpj));
        }

        /// <summary>
        /// Public entry point: gathers the data, then issues one Firebird command and returns
        /// nothing.
        /// </summary>
        public void IntegrarQ100(IntegracaoCtb lancamento)
        {
            _repositorioFirebird.ExecutarComando(RetornarSQLInsercaoAtualizacaoCredito(PopularDadosIntegracaoFiscalQ100(lancamento)));
        }

        /// <summary>
        /// Builds the INSERT for PESSOA from entity, city and municipality; codigoPessoa is the
        /// current maximum and is incremented here. TIPOINSCR is 1 for an 11-character CPF/CNPJ and
        /// 2 for any other length, such as 14. PRODUTRURAL is 1 or 0 from ProdutorRural, and an
        /// empty DDD or phone becomes SQL NULL. SEQUENCIA, CODIGOUSUARIO, TIPOFORNECEDOR and
        /// ALIQSIMPLESNACIONAL are fixed at 0.
        /// </summary>
        private string RetornarFireBirdInsercaoPessoa(Entidade entidade, int codigoPessoa, Cidade cidade, int codigoMunicipio)
        {
            return new StringBuilder()
                .Append("INSERT INTO PESSOA ( ")
                .Append("           CODIGOPESSOA, NOMEPESSOA, INSCRFEDERAL, SEQUENCIA, CODIGOMUNIC, CODIGOATIVFEDERAL, CODIGOUSUARIO, ")
                .Append("           ENDERECOPESSOA, BAIRROENDERPESSOA, SIGLAESTADO, CEPENDERPESSOA, INSCRMUNIC, SUFRAMA, EMAIL, PAGINAINTERNET, LOGRADPESSOA, ")
                .Append("           COMPLENDERPESSOA, NUMENDERPESSOA, DDDFONE, NUMEROFONE, TIPOINSCR, PRODUTRURAL, INSCRPROD, INSCRESTAD, TIPOFORNECEDOR, ALIQSIMPLESNACIONAL")
                .Append("       ) ")
                .Append("VALUES ( ")
                .Append($"           {codigoPessoa + 1}, '{EscaparTexto(entidade.Nome)}', '{EscaparTexto(entidade.NumeroCPFCNPJ)}', 0, {codigoMunicipio}, NULL, 0, ")
                .Append("           '" + EscaparTexto(entidade.Endereco) + "', '" + EscaparTexto(entidade.Bairro) + "', '" + EscaparTexto(cidade.UF) + "', '" + EscaparTexto(entidade.CEP) + "', NULL, NULL, '" + (entidade.Email == "" ? "NULL" : EscaparTexto(entidade.Email)) + "', NULL, NULL, ")
                .Append("           '" + EscaparTexto(entidade.DescricaoComplemento) + "' ,'" + EscaparTexto(System.Convert.ToString(entidade.NumeroEndereco)) + "', " + (entidade.NumeroDDD == "" ? "NULL" : "'" + EscaparTexto(entidade.NumeroDDD) + "'") + ", " + (entidade.Telefone == "" ? "NULL" : "'" + EscaparTexto(entidade.Telefone) + "'") + ", " + (entidade.NumeroCPFCNPJ.Length == 11 ? "1" : "2") + ", " + (entidade.ProdutorRural ? "1": "0") + ", NULL, '" + EscaparTexto(entidade.InscricaoEstadual) +"', 0, 0 ")
                .Append("       ) ")
                .ToString();
        }

        /// <summary>
        /// Returns the query for the PESSOA code of a CPF/CNPJ; it is used both before and after a
        /// person is registered.
        /// </summary>
        private string RetornarSqlBuscaCodigoPessoa(string cpfCnpj)
        {
            StringBuilder str = new StringBuilder();
            str.AppendLine("SELECT CODIGOPESSOA");
            str.AppendLine("FROM PESSOA");
            str.AppendLine("WHERE INSCRFEDERAL = '" + EscaparTexto(cpfCnpj) + "'");
            return str.ToString();
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal, e.g. a'b becomes
        /// a''b; null stays null.
        /// </summary>
        private static string EscaparTexto(string valor)
        {
            return valor?.Replace("'", "''");
        }

        /// <summary>
        /// Reads a payables settlement for the entry's installment number. The entry's
        /// CodigoLancamento must match the title's purchase entry, issued note or title code. The
        /// supplier supplies the CPF/CNPJ, and TipoDocumento is the issued note code, or the
        /// purchase entry code when that is null.
        /// </summary>
        private string RetornarSqlBuscarBaixasAPagar(IntegracaoCtb lancamento)
        {
            StringBuilder str = new StringBuilder();
            str.AppendLine("SELECT TBL_FINANCEIRO_CONTA_CORRENTE.CD_VINCULADO As CodigoContaBancaria,");
            str.AppendLine("       TBL_CLIENTES_INSCRICOES_PRODUTOR.CD_VINCULADO As CodigoImovel,");
            str.AppendLine("       ISNULL( TBL_FINANCEIRO_CONTA_CORRENTE.CD_BACEN,0) As CodigoBacen,");
            str.AppendLine("	    TBL_ENTIDADES.NR_CPFCNPJ As CpfCnpjCliente,");
            str.AppendLine("	    ISNULL(TBL_FINANCEIRO_TITULOS_APAGAR.CD_NOTA_EMITIDA, TBL_FINANCEIRO_TITULOS_APAGAR.CD_ENTRADA_COMPRA) As TipoDocumento,");
            str.AppendLine("	    TBL_EMPRESAS_FILIAIS.CD_ENTIDADE As CodigoPessoa");
            str.AppendLine("FROM TBL_FINANCEIRO_TITULOS_APAGAR_BAIXAS");
            str.AppendLine("INNER JOIN TBL_FINANCEIRO_TITULOS_APAGAR ON TBL_FINANCEIRO_TITULOS_APAGAR_BAIXAS.CD_LANCAMENTO = TBL_FINANCEIRO_TITULOS_APAGAR.CD_LANCAMENTO");
            str.AppendLine("INNER JOIN TBL_FINANCEIRO_CONTA_CORRENTE ON TBL_FINANCEIRO_TITULOS_APAGAR_BAIXAS.CD_CONTA_CORRENTE = TBL_FINANCEIRO_CONTA_CORRENTE.CD_CONTA_CORRENTE");
            str.AppendLine($"INNER JOIN TBL_EMPRESAS_FILIAIS ON TBL_EMPRESAS_FILIAIS.CD_EMPRESA = {lancamento.DadosDoLancamento.Cd_Empresa}");
            str.AppendLine($"AND TBL_EMPRESAS_FILIAIS.CD_FILIAL = {lancamento.DadosDoLancamento.Cd_Filial}");
            str.AppendLine("INNER JOIN TBL_CLIENTES_INSCRICOES_PRODUTOR ON TBL_EMPRESAS_FILIAIS.CD_ENTIDADE = TBL_CLIENTES_INSCRICOES_PRODUTOR.CD_ENTIDADE");
            str.AppendLine("INNER JOIN TBL_ENTIDADES ON TBL_FINANCEIRO_TITULOS_APAGAR.CD_FORNECEDOR = TBL_ENTIDADES.CD_ENTIDADE");
            str.AppendLine($"WHERE NR_PARCELA = {lancamento.DadosDoLancamento.Nr_Parcela} AND");
            str.AppendLine($"  (CD_ENTRADA_COMPRA = {lancamento.CodigoLancamento}");
            str.AppendLine($"  OR CD_NOTA_EMITIDA = {lancamento.CodigoLancamento}");
            str.AppendLine($"  OR TBL_FINANCEIRO_TITULOS_APAGAR.CD_LANCAMENTO = {lancamento.CodigoLancamento})");
            str.AppendLine("AND TBL_CLIENTES_INSCRICOES_PRODUTOR.CD_VINCULADO IS NOT NULL");
            return str.ToString();
        }

        /// <summary>
        /// Reads a receivables settlement whose CD_LANCAMENTO or billing invoice equals the entry's
        /// CodigoLancamento. The client supplies the CPF/CNPJ, and TipoDocumento is the issued note
        /// code, or the billing invoice when that is null.
        /// </summary>
        private string RetornarSqlBuscarBaixasReceber(IntegracaoCtb lancamento)
        {
            StringBuilder str = new StringBuilder();
            str.AppendLine("SELECT TBL_FINANCEIRO_CONTA_CORRENTE.CD_VINCULADO AS CodigoContaBancaria,");
            str.AppendLine("       TBL_CLIENTES_INSCRICOES_PRODUTOR.CD_VINCULADO AS CodigoImovel,");
            str.AppendLine("	    TBL_ENTIDADES.NR_CPFCNPJ As CpfCnpjCliente,");
            str.AppendLine("       ISNULL(TBL_FINANCEIRO_CONTA_CORRENTE.CD_BACEN, 0) AS CodigoBacen,");
            str.AppendLine("       ISNULL(TBL_FINANCEIRO_TITULOS_ARECEBER.CD_NOTA_EMITIDA, TBL_FINANCEIRO_TITULOS_ARECEBER.CD_NOTA_FATURAMENTO) AS TipoDocumento,");
            str.AppendLine("       TBL_EMPRESAS_FILIAIS.CD_ENTIDADE AS CodigoPessoa");
            str.AppendLine("FROM TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS");
            str.AppendLine("INNER JOIN TBL_FINANCEIRO_TITULOS_ARECEBER ON TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS.CD_LANCAMENTO = TBL_FINANCEIRO_TITULOS_ARECEBER.CD_LANCAMENTO");
            str.AppendLine("INNER JOIN TBL_FINANCEIRO_CONTA_CORRENTE ON TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS.CD_CONTA_CORRENTE = TBL_FINANCEIRO_CONTA_CORRENTE.CD_CONTA_CORRENTE");
            str.AppendLine($"INNER JOIN TBL_EMPRESAS_FILIAIS ON TBL_EMPRESAS_FILIAIS.CD_EMPRESA = {lancamento.DadosDoLancamento.Cd_Empresa}");
            str.AppendLine($"AND TBL_EMPRESAS_FILIAIS.CD_FILIAL = {lancamento.DadosDoLancamento.Cd_Filial}");
            str.AppendLine("INNER JOIN TBL_CLIENTES_INSCRICOES_PRODUTOR ON TBL_EMPRESAS_FILIAIS.CD_ENTIDADE = TBL_CLIENTES_INSCRICOES_PRODUTOR.CD_ENTIDADE");
            str.AppendLine("INNER JOIN TBL_ENTIDADES ON TBL_FINANCEIRO_TITULOS_ARECEBER.CD_CLIENTE = TBL_ENTIDADES.CD_ENTIDADE");
            str.AppendLine($"WHERE TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS.CD_LANCAMENTO = {lancamento.CodigoLancamento}");
            str.AppendLine($" OR CD_NOTA_FATURAMENTO = {lancamento.CodigoLancamento}");
            str.AppendLine("  AND TBL_CLIENTES_INSCRICOES_PRODUTOR.CD_VINCULADO IS NOT NULL");
            return str.ToString();
        }

        /// <summary>
        /// Writes the Q100 row with Firebird's UPDATE OR INSERT. With no MATCHING clause it matches
        /// on the table's primary key, so a rerun with the same key updates that row instead of
        /// adding another.
        /// </summary>
        private string RetornarSQLInsercaoAtualizacaoCredito(Entidades.DadosIntegracaoQ100 integracaoQ100)
        {
            StringBuilder str = new StringBuilder();
            
            str.AppendLine("UPDATE OR INSERT INTO LCTOCTBQ100(");
            str.AppendLine("                 CODIGOEMPRESA,");
            str.AppendLine("                 CHAVELCTOCTB,");
            str.AppendLine("                 ORIGEMRECURSO,");
            str.AppendLine("                 CODIGOIMOVEL,");
            str.AppendLine("                 CODIGOCONTABANCARIA,");
            str.AppendLine("                 TIPODOCUMENTO,");
            str.AppendLine("                 CODIGOPESSOA,");
            str.AppendLine("                 TIPOLANCAMENTO)");
            str.AppendLine("VALUES(");
            str.AppendLine($"       {integracaoQ100.CodigoEmpresa},");
            str.AppendLine($"       {integracaoQ100.ChaveLancamentoContabil},");
            // Example: a null CD_BACEN, read as 0, writes the quoted '000'; any other code writes
            // 111.
            str.AppendLine("       " + (integracaoQ100.CodigoBacen == 0 ? "'000'" : "111") + ",");
            str.AppendLine($"       {integracaoQ100.CodigoImovel},");
            str.AppendLine($"       {integracaoQ100.CodigoContaBancaria},");
            // Any nonzero document code gives 1, and 0 gives 2.
            str.AppendLine($"       {(integracaoQ100.TipoDocumento != 0 ? 1 : 2)},");
            str.AppendLine($"       {integracaoQ100.CodigoPessoa},");
            str.AppendLine($"       {integracaoQ100.TipoLancamento}");
            str.AppendLine(");");
            
            return str.ToString();
        }
    }
}
