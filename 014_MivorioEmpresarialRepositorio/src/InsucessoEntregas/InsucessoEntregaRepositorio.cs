/*
 * Data access for InsucessoEntrega rows through the BancoContextoBase passed to the constructor.
 * It supports lookup by id or by entry, sequence and origin, insert-or-update keyed on Codigo, and
 * delete. It can also write a binary payload into a named column and find the latest open sequence
 * for an entry.
 */
using LinqToDB;
using LinqToDB.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;

namespace Mivorio.Empresarial.Repositorio.InsucessoEntregas
{
    public class InsucessoEntregaRepositorio
    {
        private readonly BancoContextoBase _contexto;

        public InsucessoEntregaRepositorio(BancoContextoBase contexto)
        {
            _contexto = contexto;
        }

        public InsucessoEntrega ObterInsucessoEntrega(int codigoIdentificador)
        {
            return _contexto.InsucessoEntrega
                .Where(x => x.Codigo == codigoIdentificador)
                .Select(insucessoEntrega => insucessoEntrega)
                .FirstOrDefault();
        }

        /// <summary>
        /// No ordering is applied, so if several rows match, which one comes back is not fixed.
        /// Returns null when none match.
        /// </summary>
        public InsucessoEntrega ObterInsucessoEntrega(int codigoLancamento, int sequencial, string origem)
        {
            return _contexto.InsucessoEntrega
                .Where(x => x.CodigoLancamento == codigoLancamento && x.SequenciaPorLancamento == sequencial && x.Origem == origem)
                .Select(insucessoEntrega => insucessoEntrega)
                .FirstOrDefault();
        }

        /// <summary>
        /// A Codigo of 0 marks a new row, which is inserted and its generated id returned. Any
        /// other value updates the row and returns that Codigo.
        /// </summary>
        public long InserirAtualizarInsucessoEntrega(InsucessoEntrega dados)
        {
            if (dados.Codigo == 0)
            {
                return _contexto.InserirERetornarId(dados);
            }

            _contexto.Atualizar(dados);
            return dados.Codigo;

        }

        public void ExcluirInsucessoEntrega(InsucessoEntrega dados)
        {
            _contexto.Deletar(dados);
        }

        public void AtualizarXml(int codigoIdentificador, byte[] xmlBytes, string campoImXml)
        {
            // A column name cannot be a SQL parameter, so it is spliced into the text. Only
            // letters, digits and underscores not starting with a digit pass; any other value,
            // null included, returns without writing.
            if (campoImXml == null || !Regex.IsMatch(campoImXml, "^[A-Za-z_][A-Za-z0-9_]*$"))
            {
                return;
            }

            var sql = $@"UPDATE TBL_INSUCESSO_ENTREGA SET DT_ATUALIZACAO=GETDATE(), {campoImXml}=@XmlBytes WHERE CD_ID=@CodigoIdentificador";

            var parameters = new DataParameter[] {
                new DataParameter("@XmlBytes", xmlBytes, DataType.VarBinary),
                new DataParameter("@CodigoIdentificador", codigoIdentificador, DataType.Int32)
            };

            _contexto.ExecutarComandoComParametro(sql, parameters);
        }

        /// <summary>
        /// Gives the highest SequenciaPorLancamento among the entry's rows with no DataHoraEmissao.
        /// For example, sequences 1 (emitted), 2 and 3 (open) give 3, and no open row gives the int
        /// default 0.
        /// </summary>
        public int ObterInsucessoEntregaEmAberto(int codigoLancamento)
        {
            return _contexto.InsucessoEntrega
                .Where(insucessoEntrega => insucessoEntrega.CodigoLancamento == codigoLancamento && insucessoEntrega.DataHoraEmissao == null)
                .OrderByDescending(insucessoEntrega => insucessoEntrega.SequenciaPorLancamento)
                .Select(insucessoEntrega => insucessoEntrega.SequenciaPorLancamento)
                .FirstOrDefault();
        }
    }
}
