<?xml version="1.0" encoding="utf-8"?>
<!-- Quantify report as a page: the user, the pictures of each group (image, extras, views, charts)
     linked to their description or values, the tables of the groups and the events. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8"/>
  <xsl:template match="/ReportList">
    <html>
      <body style="font-family: Arial, sans-serif; font-size: 9pt">
        <img src="AlrinorLogo.jpg"/>
        <h3><xsl:value-of select="@FileName"/></h3>
        <p><xsl:value-of select="@Date"/>&#160;<xsl:value-of select="UserInfo/@User"/></p>
        <xsl:for-each select="Report/Images/Group">
          <h4><xsl:value-of select="@Category"/></h4>
          <xsl:for-each select="Link">
            <p>
              <a href="{@Ref}"><img src="{@Name}" alt="{@Brief}"/></a><br/>
              <xsl:value-of select="@Brief"/>
            </p>
          </xsl:for-each>
        </xsl:for-each>
        <xsl:for-each select="Report/Table/Table">
          <h4><xsl:value-of select="@Head"/></h4>
          <table border="1">
            <xsl:for-each select="Table">
              <tr><th colspan="2"><xsl:value-of select="@Head"/></th></tr>
              <xsl:for-each select="Entry">
                <tr><td><xsl:value-of select="@Name"/></td><td><xsl:value-of select="@Value"/>&#160;<xsl:value-of select="@Unit"/></td></tr>
              </xsl:for-each>
            </xsl:for-each>
          </table>
        </xsl:for-each>
        <xsl:for-each select="Report/EventTable">
          <h4><xsl:value-of select="@Head"/></h4>
          <table border="1">
            <tr><th>Name</th><th>Time</th><th>Type</th><th>Description</th></tr>
            <xsl:for-each select="EventEntry">
              <tr>
                <td><xsl:value-of select="@Name"/></td>
                <td><xsl:value-of select="@Time"/></td>
                <td><xsl:value-of select="@Type"/></td>
                <td><xsl:value-of select="@Description"/></td>
              </tr>
            </xsl:for-each>
          </table>
        </xsl:for-each>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
