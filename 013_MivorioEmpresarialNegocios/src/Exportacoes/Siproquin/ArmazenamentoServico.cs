/*
 * Records how the goods of a fiscal note are stored, choosing a storage responsibility from the
 * note's nature and writing it through the repository. GravarArmazenamentoNf is the entry point:
 * it loads the nature with ObterNaturezaNfOutraNotas, then sends it to the entry routine when
 * CodigoTransacao is 1 or to the exit routine otherwise. Each routine picks a
 * ResponsavelArmazenamento from the Movimentacao code, plus either the armazenarNaPropriaFilial
 * flag or a CPF/CNPJ comparison. It then calls the repository write method that matches the note's
 * runtime type. All queries and writes share the SiproquinRepositorio built in the constructor.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Contabilidade;
using Mivorio.Empresarial.Entities.Entidades;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.Movimentacoes;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.NotaCompra;
using Mivorio.Empresarial.Entities.Faturamento.NotaFiscal;
using Mivorio.Empresarial.Entities.Faturamento.OutrasNotas;
using Mivorio.Empresarial.Repositorio.Exportacoes.Siproquin;
using Mivorio.Empresarial.Repositorio.Faturamentos.OutrasNotas;
using System;


namespace Mivorio.Empresarial.Negocios.Exportacoes.Siproquin
{
    /// <summary>
    /// Accepts three note types: OutrasNotas, NotaFiscal and NotaCompra. Every public path throws a
    /// plain Exception for any other ILancamento.
    /// </summary>
    public class ArmazenamentoServico
    {
        /// <summary>
        /// Created once per service from the injected base, so every query and write in this class
        /// goes through the same repository base.
        /// </summary>
        private readonly SiproquinRepositorio _siproquimRepositorio;
        /// <summary>
        /// Kept only so the Movimentacao 9 entry branch can create an OutrasNotasRepositorio on the
        /// same base.
        /// </summary>
        private readonly IRepositorioBase _repositorioBase;
        public ArmazenamentoServico(IRepositorioBase repositorioBase)
        {
            _siproquimRepositorio = new SiproquinRepositorio(repositorioBase);
            _repositorioBase = repositorioBase;
        }

        /// <summary>
        /// Picks the nature query by the runtime type of the note and passes only its Codigo. The
        /// repository decides what comes back for an unknown code.
        /// </summary>
        public Cme ObterNaturezaNfOutraNotas(ILancamento lancamento)
        {
            if (lancamento is OutrasNotas)
            {
                return _siproquimRepositorio.ObterNaturezaNfOutraNotas(lancamento.Codigo);
            }
            if (lancamento is NotaFiscal)
            {
                return _siproquimRepositorio.ObterNaturezaNfNotaVenda(lancamento.Codigo);
            }
            if (lancamento is NotaCompra)
            {
                return _siproquimRepositorio.ObterNaturezaNfNotaCompra(lancamento.Codigo);
            }
            // Because GravarArmazenamentoNf calls this first, an unsupported type fails here
            // before any write is attempted.
            throw new Exception("Rotina não implementada para esse tipo de lançamento.");
        }

        /// <summary>
        /// codigoEnderecoArmazenagem is passed unchanged to every write. The flag only matters for
        /// the branches that test it.
        /// </summary>
        public void GravarArmazenamentoNf(ILancamento lancamento, int codigoEnderecoArmazenagem,
            bool armazenarNaPropriaFilial)
        {
            // If the repository returns null, the CodigoTransacao access below throws
            // NullReferenceException and nothing is written.
            var natureza = ObterNaturezaNfOutraNotas(lancamento);

            // Only the exact value 1 goes to the entry routine. Every other value, including 0 or
            // negative ones, is handled as an exit.
            if (natureza.CodigoTransacao == 1)
            {
                GravarOperacaoEntradaNfOutrasNotas(natureza, lancamento, codigoEnderecoArmazenagem,
                    armazenarNaPropriaFilial);
            }
            else
            {
                GravarOperacaoSaidaNfOutrasNotas(natureza, lancamento, codigoEnderecoArmazenagem,
                    armazenarNaPropriaFilial);
            }
        }

        /// <summary>
        /// Entry rules: Movimentacao 8 gives Armazenagem or Transferencia by the flag. Movimentacao
        /// 9 gives Vendas or Transferencia by CPF/CNPJ match. Any other value gives Consignacao or
        /// Consumo by the flag.
        /// </summary>
        private void GravarOperacaoEntradaNfOutrasNotas(Cme cme, ILancamento lancamento, int codigoEnderecoArmazenagem,
            bool armazenarNaPropriaFilial)
        {
            // Rejects any other note type before a repository is touched, so the else branches
            // below can treat the note as a NotaCompra.
            if (!(lancamento is OutrasNotas) && !(lancamento is NotaFiscal) && !(lancamento is NotaCompra))
            {
                throw new Exception("Rotina não implementada para esse tipo de lançamento.");
            }

            // Example: Movimentacao 8 with armazenarNaPropriaFilial true writes Armazenagem; with
            // the flag false it writes Transferencia.
            if (cme.Movimentacao == 8)
            {
                if (lancamento is OutrasNotas)
                {
                    _siproquimRepositorio.GravarArmazenamentoNfOutraNotas(lancamento.Codigo, codigoEnderecoArmazenagem,
                        armazenarNaPropriaFilial ? ResponsavelArmazenamento.Armazenagem : ResponsavelArmazenamento.Transferencia);
                }
                else if (lancamento is NotaFiscal)
                {
                    _siproquimRepositorio.GravarArmazenamentoNfNotaVenda(lancamento.Codigo, codigoEnderecoArmazenagem,
                        armazenarNaPropriaFilial ? ResponsavelArmazenamento.Armazenagem : ResponsavelArmazenamento.Transferencia);
                }
                else
                {
                    _siproquimRepositorio.GravarArmazenamentoNfNotaCompra(lancamento.Codigo, codigoEnderecoArmazenagem,
                        armazenarNaPropriaFilial ? ResponsavelArmazenamento.Armazenagem : ResponsavelArmazenamento.Transferencia);
                }
            }
            else if (cme.Movimentacao == 9)
            {
                // The flag is ignored in this branch. Both lookups must succeed, because if either
                // returns null the NumeroCPFCNPJ access below throws before the write.
                var adquirenteDeclaracaoDeImportacao = _siproquimRepositorio.ObterAdquirenteDeclaracaoImportacaoOutrasNotas(lancamento.Codigo);
                var entidade = new OutrasNotasRepositorio(_repositorioBase).ObterEntidadeNota(lancamento.Codigo);

                if (lancamento is OutrasNotas)
                {
                    // Example: an acquirer and entity that both carry the same NumeroCPFCNPJ
                    // string give Vendas; any difference, even in formatting, gives Transferencia.
                    _siproquimRepositorio.GravarArmazenamentoNfOutraNotas(lancamento.Codigo, codigoEnderecoArmazenagem,
                        adquirenteDeclaracaoDeImportacao.NumeroCPFCNPJ == entidade.NumeroCPFCNPJ ? ResponsavelArmazenamento.Vendas : ResponsavelArmazenamento.Transferencia);
                }
                else if (lancamento is NotaFiscal)
                {
                    _siproquimRepositorio.GravarArmazenamentoNfNotaVenda(lancamento.Codigo, codigoEnderecoArmazenagem,
                        adquirenteDeclaracaoDeImportacao.NumeroCPFCNPJ == entidade.NumeroCPFCNPJ ? ResponsavelArmazenamento.Vendas : ResponsavelArmazenamento.Transferencia);
                }
                else
                {
                    _siproquimRepositorio.GravarArmazenamentoNfNotaCompra(lancamento.Codigo, codigoEnderecoArmazenagem,
                        adquirenteDeclaracaoDeImportacao.NumeroCPFCNPJ == entidade.NumeroCPFCNPJ ? ResponsavelArmazenamento.Vendas : ResponsavelArmazenamento.Transferencia);
                }
            }
            else
            {
                // Reached for every entry Movimentacao except 8 and 9.
                if (lancamento is OutrasNotas)
                {
                    _siproquimRepositorio.GravarArmazenamentoNfOutraNotas(lancamento.Codigo, codigoEnderecoArmazenagem,
                        armazenarNaPropriaFilial ? ResponsavelArmazenamento.Consignacao : ResponsavelArmazenamento.Consumo);
                }
                else if (lancamento is NotaFiscal)
                {
                    _siproquimRepositorio.GravarArmazenamentoNfNotaVenda(lancamento.Codigo, codigoEnderecoArmazenagem,
                        armazenarNaPropriaFilial ? ResponsavelArmazenamento.Consignacao : ResponsavelArmazenamento.Consumo);
                }
                else
                {
                    _siproquimRepositorio.GravarArmazenamentoNfNotaCompra(lancamento.Codigo, codigoEnderecoArmazenagem,
                        armazenarNaPropriaFilial ? ResponsavelArmazenamento.Consignacao : ResponsavelArmazenamento.Consumo);
                }
            }
        }
        /// <summary>
        /// Exit rules: Movimentacao 9 or 10 gives Remessa or Transferencia by the flag. Every other
        /// value gives Producao or Consumo by the flag.
        /// </summary>
        private void GravarOperacaoSaidaNfOutrasNotas(Cme cme, ILancamento lancamento, int codigoEnderecoArmazenagem,
            bool armazenarNaPropriaFilial)
        {
            // Applies the same type guard as the entry routine, so each else branch below writes
            // through the NotaCompra method.
            if (!(lancamento is OutrasNotas) && !(lancamento is NotaFiscal) && !(lancamento is NotaCompra))
            {
                throw new Exception("Rotina não implementada para esse tipo de lançamento.");
            }

            // Example: Movimentacao 10 with the flag false writes Transferencia, and with the flag
            // true writes Remessa.
            if (cme.Movimentacao == 9 || cme.Movimentacao == 10)
            {
                if (lancamento is OutrasNotas)
                {
                    _siproquimRepositorio.GravarArmazenamentoNfOutraNotas(lancamento.Codigo, codigoEnderecoArmazenagem,
                        armazenarNaPropriaFilial ? ResponsavelArmazenamento.Remessa : ResponsavelArmazenamento.Transferencia);
                }
                else if (lancamento is NotaFiscal)
                {
                    _siproquimRepositorio.GravarArmazenamentoNfNotaVenda(lancamento.Codigo, codigoEnderecoArmazenagem,
                        armazenarNaPropriaFilial ? ResponsavelArmazenamento.Remessa : ResponsavelArmazenamento.Transferencia);
                }
                else
                {
                    _siproquimRepositorio.GravarArmazenamentoNfNotaCompra(lancamento.Codigo, codigoEnderecoArmazenagem,
                        armazenarNaPropriaFilial ? ResponsavelArmazenamento.Remessa : ResponsavelArmazenamento.Transferencia);
                }
            }
            else
            {
                // Reached for every exit Movimentacao other than 9 and 10, including 8.
                if (lancamento is OutrasNotas)
                {
                    _siproquimRepositorio.GravarArmazenamentoNfOutraNotas(lancamento.Codigo, codigoEnderecoArmazenagem,
                        armazenarNaPropriaFilial ? ResponsavelArmazenamento.Producao : ResponsavelArmazenamento.Consumo);
                }
                else if (lancamento is NotaFiscal)
                {
                    _siproquimRepositorio.GravarArmazenamentoNfNotaVenda(lancamento.Codigo, codigoEnderecoArmazenagem,
                        armazenarNaPropriaFilial ? ResponsavelArmazenamento.Producao : ResponsavelArmazenamento.Consumo);
                }
                else
                {
                    _siproquimRepositorio.GravarArmazenamentoNfNotaCompra(lancamento.Codigo, codigoEnderecoArmazenagem,
                        armazenarNaPropriaFilial ? ResponsavelArmazenamento.Producao : ResponsavelArmazenamento.Consumo);
                }



            }
        }

    }
}
